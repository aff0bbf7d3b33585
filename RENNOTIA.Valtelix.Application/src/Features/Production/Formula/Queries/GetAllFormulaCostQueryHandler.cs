/*
 * Answers the formula cost query by handing the request's serial to the formula repository of the
 * current unit of work and returning the cost rows it yields inside a response.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Production.Formula;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Production.Formula.Queries;

internal sealed class GetAllFormulaCostQueryHandler : IRequestHandler<GetAllFormulaCostQuery, BaseCommandResponse<ResultSet<FormulaCostDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    public GetAllFormulaCostQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<ResultSet<FormulaCostDto>>> Handle(GetAllFormulaCostQuery request, CancellationToken cancellationToken)
    {
        // Serial is the only input; no filter, sort or page number is passed, so the repository
        // alone decides how many rows come back.
        var result = await _unitOfWorkContext.GetUnitOfWork().FormulaRepository.GetAllCostAsync(request.Serial);

        return new BaseCommandResponse<ResultSet<FormulaCostDto>>
        {
            Data = result
        };
    }
}
