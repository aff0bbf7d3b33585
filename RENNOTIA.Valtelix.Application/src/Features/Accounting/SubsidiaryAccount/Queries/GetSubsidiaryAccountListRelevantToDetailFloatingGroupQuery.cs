/*
 * Lists the detail floating groups related to one subsidiary account. The query holds a required
 * subsidiary code and an optional branch code. The handler resolves the unit of work per call,
 * forwards both values unchanged to the subsidiary floating repository, and returns the resulting
 * DetailAccountGroupDto collection as Data, with no further filtering or mapping.
 */
using RENNOTIA.Valtelix.Application.DTOs.Accounting.DetailAccountGroup;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using AutoMapper;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.SubsidiaryAccount;
using RENNOTIA.Valtelix.Application.Enums;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.SubsidiaryAccount.Queries;

/// <summary>
/// Has the same shape as the cost center and project group queries; only the repository method the
/// handler calls differs.
/// </summary>
public class GetSubsidiaryAccountListRelevantToDetailFloatingGroupQuery : IRequest<BaseCommandResponse<IEnumerable<DetailAccountGroupDto>>> 
{
    public long SubsidiaryCode { get; set; }

    /// <summary>
    /// A null branch code is forwarded unchanged; the repository decides what it means.
    /// </summary>
    public long? BranchCode { get; set; }
}

public class GetSubsidiaryAccountListRelevantToDetailFloatingGroupQueryHandler : IRequestHandler<GetSubsidiaryAccountListRelevantToDetailFloatingGroupQuery,  BaseCommandResponse<IEnumerable<DetailAccountGroupDto>>> 
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetSubsidiaryAccountListRelevantToDetailFloatingGroupQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<IEnumerable<DetailAccountGroupDto>>> Handle(GetSubsidiaryAccountListRelevantToDetailFloatingGroupQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // This call to GetDetailFloatingGroupRelevantToSubsidiaryAccountAsync is the only point
        // where this handler differs from its cost center and project counterparts.
        var result = await unitOfWork.SubsidiaryFloatingRepository.GetDetailFloatingGroupRelevantToSubsidiaryAccountAsync(request.SubsidiaryCode, request.BranchCode);

        return new BaseCommandResponse<IEnumerable<DetailAccountGroupDto>>
        {
            Data = result,
        };
    }
}
