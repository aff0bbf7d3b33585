/*
 * Declares a request with an optional Name and an optional Code, answered with a
 * BaseCommandResponse<bool>; either field may be left null.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using System;
using System.Threading;
using System.Threading.Tasks;
namespace RENNOTIA.Valtelix.Application.Features.Accounting.SubsidiaryAccount.Queries
{
    public class IsDuplicatedSubsidiaryAccountQuery : IRequest<BaseCommandResponse<bool>>
    {
        public string? Name { get; set; }
        public long? Code { get; set; }
    }
}
