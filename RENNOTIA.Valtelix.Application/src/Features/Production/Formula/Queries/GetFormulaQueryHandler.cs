/*
 * Reads one formula header by serial and, when it exists, adds a local form of its registration
 * date before returning it.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Production.Formula.Queries;

internal sealed class GetFormulaQueryHandler : IRequestHandler<GetFormulaQuery, BaseCommandResponse<DTOs.Production.Formula.FormulaDto>>
{
    #region Fields

    private readonly IUnitOfWorkContext _unitOfWorkContext;

    #endregion

    #region CTor

    public GetFormulaQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    #endregion

    public async Task<BaseCommandResponse<DTOs.Production.Formula.FormulaDto>> Handle(GetFormulaQuery request, CancellationToken cancellationToken)
    {
        var dto = await _unitOfWorkContext.GetUnitOfWork().FormulaRepository.GetAsync(request.Serial);

        // A missing formula comes back as null Data with no message rather than as an error.
        if (dto is not null)
        {
            // GetSystemDate from Utils converts RegDate; a null RegDate leaves RegDateLocal null
            // through the ?. operator.
            dto.RegDateLocal = dto.RegDate?.GetSystemDate();
        }

        return new BaseCommandResponse<DTOs.Production.Formula.FormulaDto> { Data = dto };
    }
}
