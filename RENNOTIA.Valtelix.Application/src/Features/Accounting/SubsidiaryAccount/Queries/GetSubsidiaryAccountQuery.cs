/*
 * Declares a MediatR query that asks for one subsidiary account by its Code and expects a
 * SubsidiaryAccountDto wrapped in a BaseCommandResponse.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.SubsidiaryAccount;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.SubsidiaryAccount.Queries;

public class GetSubsidiaryAccountQuery : IRequest<BaseCommandResponse<SubsidiaryAccountDto>>
{
    public long Code { get; set; }
}
