using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Production.Formula;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Production.Formula.Queries;

/// <summary>
/// Serial is passed straight to GetAllCostAsync. The response carries no message.
/// </summary>
public class GetAllFormulaCostQuery : IRequest<BaseCommandResponse<ResultSet<FormulaCostDto>>>
{
    public long Serial { get; set; }
}

internal sealed class GetAllFormulaCostQueryHandler : IRequestHandler<GetAllFormulaCostQuery, BaseCommandResponse<ResultSet<FormulaCostDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    public GetAllFormulaCostQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<ResultSet<FormulaCostDto>>> Handle(GetAllFormulaCostQuery request, CancellationToken cancellationToken)
    {
        IUnitOfWork uof = _unitOfWorkContext.GetUnitOfWork();

        var data = await uof.FormulaRepository.GetAllCostAsync(request.Serial);

        return new BaseCommandResponse<ResultSet<FormulaCostDto>>() { Data = data };
    }
}
