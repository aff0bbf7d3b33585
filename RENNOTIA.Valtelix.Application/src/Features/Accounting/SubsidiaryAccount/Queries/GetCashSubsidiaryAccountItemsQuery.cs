/*
 * Supplies cash subsidiary account items for a selection list, using the search text and selected
 * code inherited from ComboParamModel. The handler asks the subsidiary account repository for cash
 * items, removes entries that repeat a code, and returns the same result set inside a
 * BaseCommandResponse.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.SubsidiaryAccount;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.SubsidiaryAccount.Queries;

#region - Query ------------------------------------------
public class GetCashSubsidiaryAccountItemsQuery : ComboParamModel, IRequest<BaseCommandResponse<ResultSet<SubsidiaryAccountItemDto>>>
{
}
#endregion

#region - Query Handler ------------------------------------------
internal sealed class GetCashSubsidiaryAccountItemsQueryHandler : IRequestHandler<GetCashSubsidiaryAccountItemsQuery, BaseCommandResponse<ResultSet<SubsidiaryAccountItemDto>>>
{
    private IUnitOfWorkContext _unitOfWorkContext;

    public GetCashSubsidiaryAccountItemsQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<ResultSet<SubsidiaryAccountItemDto>>> Handle(GetCashSubsidiaryAccountItemsQuery request, CancellationToken cancellationToken)
    {

        // No paging or filter values are sent, only Search and SelectedCode.
        var details = await _unitOfWorkContext.GetUnitOfWork().SubsidiaryAccountRepository.GetCashItemsAsync(request.Search, request.SelectedCode);
        // Repeated codes are dropped and the first item for each Code is kept in repository order,
        // so codes 10, 10, 12 become 10, 12. DistinctBy is lazy, so this runs only when Result is
        // enumerated.
        details.Result = details.Result.DistinctBy(o => o.Code);
        return new BaseCommandResponse<ResultSet<SubsidiaryAccountItemDto>>
        {
            Data = details
        };
    }
}
#endregion
