/*
 * Lists the cost center groups related to one subsidiary account. The query names the subsidiary
 * code and an optional branch code. The handler passes both unchanged to the subsidiary floating
 * repository and wraps the returned DetailAccountGroupDto collection as the response Data, setting
 * nothing else on the response.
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
/// Carries the two keys forwarded to GetCostCenterGroupRelevantToSubsidiaryAccountAsync.
/// </summary>
public class GetSubsidiaryAccountListRelevantToCostCenterGroupQuery : IRequest<BaseCommandResponse<IEnumerable<DetailAccountGroupDto>>> 
{
    public long SubsidiaryCode { get; set; }

    /// <summary>
    /// Nullable, and null is passed through as is; how a missing branch narrows the result is left
    /// to the repository.
    /// </summary>
    public long? BranchCode { get; set; }
}

public class GetSubsidiaryAccountListRelevantToCostCenterGroupQueryHandler : IRequestHandler<GetSubsidiaryAccountListRelevantToCostCenterGroupQuery,  BaseCommandResponse<IEnumerable<DetailAccountGroupDto>>> 
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetSubsidiaryAccountListRelevantToCostCenterGroupQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<IEnumerable<DetailAccountGroupDto>>> Handle(GetSubsidiaryAccountListRelevantToCostCenterGroupQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // No validation or empty-result handling happens here, so whatever collection the
        // repository returns becomes Data directly.
        var result = await unitOfWork.SubsidiaryFloatingRepository.GetCostCenterGroupRelevantToSubsidiaryAccountAsync(request.SubsidiaryCode, request.BranchCode);

        return new BaseCommandResponse<IEnumerable<DetailAccountGroupDto>>
        {
            Data = result,
        };
    }
}
