/*
 * Forwards Search and SelectedCode from the query to
 * FinanceDepartmentGroupRepository.GetItemsAsync. It returns the ResultSet of CodeNameModel items
 * as Data with no message.
 */
using RENNOTIA.Valtelix.Application.Models;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.FinanceDepartmentGroup.Queries;

internal sealed class GetFinanceDepartmentGroupItemsQueryHandler : IRequestHandler<GetFinanceDepartmentGroupItemsQuery, BaseCommandResponse<ResultSet<CodeNameModel>>>
{
    private IUnitOfWorkContext? _unitOfWorkContext = null;
    public GetFinanceDepartmentGroupItemsQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<ResultSet<CodeNameModel>>> Handle(GetFinanceDepartmentGroupItemsQuery request, CancellationToken cancellationToken)
    {
        // The arguments are positional, not named, so their order must match the repository
        // signature: search first, then the selected code.
        var result = await _unitOfWorkContext!.GetUnitOfWork()!.FinanceDepartmentGroupRepository.GetItemsAsync(request.Search, request.SelectedCode);
        return new BaseCommandResponse<ResultSet<CodeNameModel>>
        {
            Data = result
        };
    }
}
