/*
 * Defines the input for updating a subsidiary account, answered with a bool response. Unlike the
 * create command, it has no ledger account code field.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Accounting;
using RENNOTIA.Valtelix.Domain.Entities.Accounting.SubsidiaryAccountAggregate;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Utils;
namespace RENNOTIA.Valtelix.Application.Features.Accounting.SubsidiaryAccount.Commands
{
    public class UpdateSubsidiaryAccountCommand : IRequest<BaseCommandResponse<bool>>
    {
        public long Code { get; set; }
        public string? Name { get; set; }
        public string? LatinName { get; set; }
        public Application.Enums.AccountNature? AccountNature { get; set; }
        public long? InactivateYear { get; set; }
         
        /// <summary>
        /// Nullable, so a caller may send no group list at all, which is different from sending an
        /// empty one.
        /// </summary>
        public List<long>? DetailAccountGroupCodes { get; set; }
    }
}
