/*
 * Pages subsidiary account items that correspond to a given subsidiary or detail account, for a
 * paged selection list. The query adds both codes to the search, selected code and page number
 * inherited from PagingComboItemParamDto. The handler converts the page number, calls the
 * subsidiary account repository once, and wraps its result set in a BaseCommandResponse.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.SubsidiaryAccount;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.SubsidiaryAccount.Queries;

#region - Query ------------------------------------------
public class GetCorrespondentSubsidiaryAccountItemsQuery : PagingComboItemParamDto, IRequest<BaseCommandResponse<ResultSet<CorrespondentSubsidiaryAccountItemDto>>>
{
    /// <summary>
    /// Nullable, as is DetailAccountCode; both are forwarded unchanged and in this order.
    /// </summary>
    public long? SubsidiaryAccountCode { get; set; }

    public long? DetailAccountCode { get; set; }
}
#endregion

#region - Query Handler ------------------------------------------
internal sealed class GetCorrespondentSubsidiaryAccountItemsQueryHandler : IRequestHandler<GetCorrespondentSubsidiaryAccountItemsQuery, BaseCommandResponse<ResultSet<CorrespondentSubsidiaryAccountItemDto>>>
{
    private IUnitOfWorkContext _unitOfWorkContext;

    public GetCorrespondentSubsidiaryAccountItemsQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<ResultSet<CorrespondentSubsidiaryAccountItemDto>>> Handle(GetCorrespondentSubsidiaryAccountItemsQuery request, CancellationToken cancellationToken)
    {
        // PageNo is converted with ToInt(1) from Utils before the call, whereas the FilterModel
        // queries pass PageNo directly.
        var records = await _unitOfWorkContext.GetUnitOfWork().SubsidiaryAccountRepository.GetCorrespondentItemsAsync(request.SubsidiaryAccountCode, request.DetailAccountCode, request.Search, request.SelectedCode, request.PageNo.ToInt(1));

        // The repository's records are returned as Data with no further filtering.
        var dt = new BaseCommandResponse<ResultSet<CorrespondentSubsidiaryAccountItemDto>>
        {
            Data = records
        };
        return dt;
    }
}
#endregion
