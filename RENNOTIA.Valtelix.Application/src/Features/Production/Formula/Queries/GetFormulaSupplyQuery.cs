/*
 * Reads a single material line. The handler gets the current unit of work from the shared context,
 * passes DetailCode to FormulaRepository.GetSupplyAsync and wraps whatever comes back in a
 * response.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Production.Formula;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Production.Formula.Queries;

/// <summary>
/// Reads one material line. DetailCode is the line's own code, as returned by
/// CreateFormulaSupplyCommand, not the recipe serial.
/// </summary>
public class GetFormulaSupplyQuery : IRequest<BaseCommandResponse<FormulaSupplyDto>> {
    #region Properties

    /// <summary>
    /// Use the Data of the create response here. For example, a create that returned 57 is read
    /// back with DetailCode = 57.
    /// </summary>
    public long DetailCode { get; set; }

    #endregion
}

internal sealed class GetFormulaSupplyQueryHandler
    : IRequestHandler<GetFormulaSupplyQuery, BaseCommandResponse<FormulaSupplyDto>> {
    #region Fields

    private readonly IUnitOfWorkContext _unitOfWorkContext;

    #endregion

    #region Constructors

    /// <summary>
    /// Only the context is injected, because this query needs no translated text.
    /// </summary>
    public GetFormulaSupplyQueryHandler(IUnitOfWorkContext unitOfWorkContext) {
        _unitOfWorkContext = unitOfWorkContext;
    }

    #endregion

    #region Methods

    public async Task<BaseCommandResponse<FormulaSupplyDto>> Handle(GetFormulaSupplyQuery request,
                                                                    CancellationToken cancellationToken) {
        // Whatever the repository returns becomes Data, with no null check.
        var item = await _unitOfWorkContext.GetUnitOfWork()
                                            .FormulaRepository.GetSupplyAsync(request.DetailCode);

        // Unlike GetFormulaQuery, no date conversion or other post-processing is applied, and
        // Message stays unset.
        return new BaseCommandResponse<FormulaSupplyDto> {
                                                              Data = item
                                                          };
    }

    #endregion
}
