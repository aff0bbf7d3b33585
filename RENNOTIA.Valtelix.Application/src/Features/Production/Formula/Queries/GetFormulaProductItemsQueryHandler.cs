/*
 * Looks up formula product items by passing the store code, search text and selected code
 * unchanged to GetProductItemsAsync. It returns that result set with no message, and adds no
 * filtering beyond what the repository does.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Production.Formula;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Production.Formula.Queries;

internal class GetFormulaProductItemsQueryHandler : IRequestHandler<GetFormulaProductItemsQuery, BaseCommandResponse<ResultSet<FormulaProductDto>>>
{
    #region Fields

    private readonly IUnitOfWorkContext _unitOfWorkContext;

    #endregion

    #region CTor

    public GetFormulaProductItemsQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    #endregion

    public async Task<BaseCommandResponse<ResultSet<FormulaProductDto>>> Handle(GetFormulaProductItemsQuery request, CancellationToken cancellationToken)
    {
        var items = await _unitOfWorkContext.GetUnitOfWork().FormulaRepository.GetProductItemsAsync(request.StoreCode, request.Search, request.SelectedCode);

        // Message is left unset, unlike in the command handlers.
        return new BaseCommandResponse<ResultSet<FormulaProductDto>> { Data = items };
    }
}
