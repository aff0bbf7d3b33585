/*
 * Loads one formula by Serial and fills RegDateLocal from RegDate before returning it.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Production.Formula;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Production.Formula.Queries;

public class GetFormulaQuery : IRequest<BaseCommandResponse<FormulaDto>> {
    #region Properties

    public long Serial { get; set; }

    #endregion
}

internal sealed class GetFormulaQueryHandler
    : IRequestHandler<GetFormulaQuery, BaseCommandResponse<FormulaDto>> {
    #region Fields

    private readonly IUnitOfWorkContext _unitOfWorkContext;

    #endregion

    #region Constructors

    public GetFormulaQueryHandler(IUnitOfWorkContext unitOfWorkContext) {
        _unitOfWorkContext = unitOfWorkContext;
    }

    #endregion

    #region Methods

    public async Task<BaseCommandResponse<FormulaDto>> Handle(GetFormulaQuery request,
                                                              CancellationToken cancellationToken) {
        var item = await _unitOfWorkContext.GetUnitOfWork()
                                            .FormulaRepository.GetAsync(request.Serial);
        // Both levels are null-guarded. A missing formula yields a response with Data null and no
        // message. A formula with no RegDate keeps RegDateLocal null instead of being converted.
        if (item != null) item.RegDateLocal = item.RegDate?.GetSystemDate();

        return new BaseCommandResponse<FormulaDto> {
                                                       Data = item
                                                   };
    }

    #endregion
}
