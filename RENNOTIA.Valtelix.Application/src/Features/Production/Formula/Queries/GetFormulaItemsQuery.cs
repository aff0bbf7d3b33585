/*
 * Returns the formulas that can be chosen for a product and optional property. The Search and
 * SelectedCode inherited from ComboItemParamDto are passed, with the product filters, to
 * GetItemsAsync.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.DTOs.Production.Formula;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Production.Formula.Queries;

/// <summary>
/// Inheriting ComboItemParamDto lets one request object carry both the combo input and the product
/// filter.
/// </summary>
public class GetFormulaItemsQuery : ComboItemParamDto,
                                    IRequest<BaseCommandResponse<ResultSet<FormulaItemDto>>> {
    #region Properties

    public long ProductCode { get; set; }

    /// <summary>
    /// Null is forwarded unchanged to GetItemsAsync.
    /// </summary>
    public long? ProductPropertyCode { get; set; }

    #endregion
}

internal sealed class GetFormulaItemsQueryHandler
    : IRequestHandler<GetFormulaItemsQuery, BaseCommandResponse<ResultSet<FormulaItemDto>>> {
    #region Fields

    private readonly IUnitOfWorkContext _unitOfWorkContext;

    #endregion

    #region Constructors

    public GetFormulaItemsQueryHandler(IUnitOfWorkContext unitOfWorkContext) {
        _unitOfWorkContext = unitOfWorkContext;
    }

    #endregion

    #region Methods

    public async Task<BaseCommandResponse<ResultSet<FormulaItemDto>>> Handle(
        GetFormulaItemsQuery request, CancellationToken cancellationToken) {
        // The ResultSet is returned exactly as the repository gives it, with no date conversion or
        // translation step.
        var list = await _unitOfWorkContext.GetUnitOfWork()
                                           .FormulaRepository.GetItemsAsync(request.ProductCode,
                                                                            request
                                                                               .ProductPropertyCode,
                                                                            request.Search,
                                                                            request.SelectedCode);

        return new BaseCommandResponse<ResultSet<FormulaItemDto>> {
                                                                       Data = list
                                                                   };
    }

    #endregion
}
