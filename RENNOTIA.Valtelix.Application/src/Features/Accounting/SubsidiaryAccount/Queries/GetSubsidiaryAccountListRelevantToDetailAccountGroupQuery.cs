/*
 * Lists the subsidiary accounts related to a detail account group, one page at a time. The query
 * inherits FilterModel, which supplies the Filter, Sort and PageNo values the handler reads. Those
 * values and the optional group code are forwarded unchanged to the subsidiary account repository.
 * Its lite DTO collection becomes the response Data.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.SubsidiaryAccount;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.SubsidiaryAccount.Queries;

/// <summary>
/// Inheriting FilterModel gives the query its Filter, Sort and PageNo members, which the handler
/// passes straight to the repository.
/// </summary>
public class GetSubsidiaryAccountListRelevantToDetailAccountGroupQuery : FilterModel, IRequest<BaseCommandResponse<IEnumerable<SubsidiaryAccountLiteDto>>> 
{
    /// <summary>
    /// Nullable, and sent to the repository as is, including when null.
    /// </summary>
    public long? DetailAccountGroupCode { get; set; } 
}

public class GetSubsidiaryAccountListRelevantToDetailAccountGroupHandler : IRequestHandler<GetSubsidiaryAccountListRelevantToDetailAccountGroupQuery,  BaseCommandResponse<IEnumerable<SubsidiaryAccountLiteDto>>> 
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetSubsidiaryAccountListRelevantToDetailAccountGroupHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<IEnumerable<SubsidiaryAccountLiteDto>>> Handle(GetSubsidiaryAccountListRelevantToDetailAccountGroupQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // All filtering and paging is delegated to GetAllRelevantToDetailAccountGroupAsync in a
        // single call.
        var result = await unitOfWork.SubsidiaryAccountRepository.GetAllRelevantToDetailAccountGroupAsync(request.DetailAccountGroupCode, request.Filter, request.Sort, request.PageNo);

        return new BaseCommandResponse<IEnumerable<SubsidiaryAccountLiteDto>>
        {
            Data = result,
        };
    }
}
