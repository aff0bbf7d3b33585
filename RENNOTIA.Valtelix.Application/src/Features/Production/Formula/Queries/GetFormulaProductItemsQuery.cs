/*
 * Supplies the product list for a recipe combo. A MediatR send of GetFormulaProductItemsQuery
 * reaches the handler, which takes the current unit of work from the context, asks its
 * FormulaRepository for matching products and returns that result set as Data.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.DTOs.Production.Formula;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Production.Formula.Queries;

/// <summary>
/// Combo lookup of products for recipes, optionally limited by StoreCode.
/// </summary>
public class GetFormulaProductItemsQuery : ComboItemParamDto,
                                           IRequest<
                                               BaseCommandResponse<ResultSet<FormulaProductDto>>> {
    #region Properties

    /// <summary>
    /// A null StoreCode is passed on unchanged, so GetProductItemsAsync alone decides which
    /// products a missing store matches.
    /// </summary>
    public long? StoreCode { get; set; }

    #endregion
}

/// <summary>
/// Passes StoreCode, Search and SelectedCode to the repository unchanged and wraps the list.
/// Nothing here filters, pages or converts rows.
/// </summary>
internal class GetFormulaProductItemsQueryHandler
    : IRequestHandler<GetFormulaProductItemsQuery, BaseCommandResponse<ResultSet<FormulaProductDto>>> {
    #region Fields

    /// <summary>
    /// Only the context is kept, and the unit of work itself is fetched again on each Handle call.
    /// </summary>
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    #endregion

    #region Constructors

    public GetFormulaProductItemsQueryHandler(IUnitOfWorkContext unitOfWorkContext) {
        _unitOfWorkContext = unitOfWorkContext;
    }

    #endregion

    #region Methods

    /// <summary>
    /// Message is left at its default, so Data is the only thing the caller gets back.
    /// </summary>
    public async Task<BaseCommandResponse<ResultSet<FormulaProductDto>>> Handle(
        GetFormulaProductItemsQuery request, CancellationToken cancellationToken) {
        // Search and SelectedCode come from the inherited ComboItemParamDto, and the awaited
        // result set goes into Data as is.
        var list = await _unitOfWorkContext.GetUnitOfWork()
                                           .FormulaRepository.GetProductItemsAsync(
                                                request.StoreCode, request.Search,
                                                request.SelectedCode);

        return new BaseCommandResponse<ResultSet<FormulaProductDto>> {
                                                                          Data = list
                                                                      };
    }

    #endregion
}
