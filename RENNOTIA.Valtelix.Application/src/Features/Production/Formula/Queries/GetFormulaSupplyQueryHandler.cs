/*
 * Returns one supply line looked up by its own code alone, without the formula serial. The row
 * from GetSupplyAsync is passed back unchanged with no message, so an unknown code yields whatever
 * the repository returns.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Production.Formula;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Production.Formula.Queries;

internal sealed class GetFormulaSupplyQueryHandler : IRequestHandler<GetFormulaSupplyQuery, BaseCommandResponse<FormulaSupplyDto>>
{
    #region Fields

    private readonly IUnitOfWorkContext _unitOfWorkContext;

    #endregion

    #region CTor

    public GetFormulaSupplyQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    #endregion

    public async Task<BaseCommandResponse<FormulaSupplyDto>> Handle(GetFormulaSupplyQuery request, CancellationToken cancellationToken)
    {
        var supply = await _unitOfWorkContext.GetUnitOfWork().FormulaRepository.GetSupplyAsync(request.DetailCode);

        return new BaseCommandResponse<FormulaSupplyDto> { Data = supply };
    }
}
