using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Production.Formula;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Production.Formula.Queries;

/// <summary>
/// Filter, Sort and PageNo come from FilterModel. Null product codes are passed through to the
/// repository as they are.
/// </summary>
public class GetAllFormulaQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<FormulaDto>>>
{
    public long? ProductCode { get; set; }

    public long? ProductPropertyCode { get; set; }
}

internal sealed class GetAllFormulaQueryHandler : IRequestHandler<GetAllFormulaQuery, BaseCommandResponse<ResultSet<FormulaDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    public GetAllFormulaQueryHandler(IUnitOfWorkContext unitOfWorkContext) { _unitOfWorkContext = unitOfWorkContext; }

    public async Task<BaseCommandResponse<ResultSet<FormulaDto>>> Handle(GetAllFormulaQuery request, CancellationToken cancellationToken)
    {
        IUnitOfWork uof = _unitOfWorkContext.GetUnitOfWork();

        var data = await uof.FormulaRepository.GetAllAsync(request.ProductCode, request.ProductPropertyCode, request.Filter, request.Sort, request.PageNo);

        // RegDateLocal is filled from RegDate by GetSystemDate. A null RegDate leaves it null.
        foreach (var item in data.Result)
            item.RegDateLocal = item.RegDate?.GetSystemDate();

        return new BaseCommandResponse<ResultSet<FormulaDto>>() { Data = data };
    }
}
