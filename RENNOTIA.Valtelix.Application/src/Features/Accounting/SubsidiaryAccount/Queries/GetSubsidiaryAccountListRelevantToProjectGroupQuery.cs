/*
 * Lists the project groups related to one subsidiary account. The query supplies a subsidiary code
 * and an optional branch code. The handler sends both unchanged to the subsidiary floating
 * repository's project group lookup. It returns the resulting DetailAccountGroupDto collection as
 * the response Data, without filtering, paging or mapping of its own.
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
/// Has the same two keys as the cost center and detail floating queries, but it is a separate
/// request type so MediatR routes it to this handler.
/// </summary>
public class GetSubsidiaryAccountListRelevantToProjectGroupQuery : IRequest<BaseCommandResponse<IEnumerable<DetailAccountGroupDto>>> 
{
    public long SubsidiaryCode { get; set; }

    /// <summary>
    /// Null is forwarded as is; any branch narrowing happens inside the repository.
    /// </summary>
    public long? BranchCode { get; set; }
}

public class GetSubsidiaryAccountListRelevantToProjectGroupQueryHandler : IRequestHandler<GetSubsidiaryAccountListRelevantToProjectGroupQuery,  BaseCommandResponse<IEnumerable<DetailAccountGroupDto>>> 
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetSubsidiaryAccountListRelevantToProjectGroupQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<IEnumerable<DetailAccountGroupDto>>> Handle(GetSubsidiaryAccountListRelevantToProjectGroupQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // This call to GetProjectGroupRelevantToSubsidiaryAccountAsync is the single data access
        // for this request, and its result is returned without change.
        var result = await unitOfWork.SubsidiaryFloatingRepository.GetProjectGroupRelevantToSubsidiaryAccountAsync(request.SubsidiaryCode, request.BranchCode);

        return new BaseCommandResponse<IEnumerable<DetailAccountGroupDto>>
        {
            Data = result,
        };
    }
}
