/*
 * Answers the formula list query. It reads one page of formulas for a product and product property
 * from the formula repository, fills each row's local registration date from its stored date, and
 * returns the page in a response.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Production.Formula;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Production.Formula.Queries;

internal sealed class GetAllFormulaQueryHandler : IRequestHandler<GetAllFormulaQuery, BaseCommandResponse<ResultSet<FormulaDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    public GetAllFormulaQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<ResultSet<FormulaDto>>> Handle(GetAllFormulaQuery request, CancellationToken cancellationToken)
    {
        // Product code and product property code narrow the rows alongside the generic filter,
        // sort and page number.
        var result = await _unitOfWorkContext.GetUnitOfWork().FormulaRepository.GetAllAsync(request.ProductCode, request.ProductPropertyCode, request.Filter, request.Sort, request.PageNo);

        // Only the current page in result.Result is converted. A null RegDate leaves RegDateLocal
        // null.
        foreach (var item in result.Result)
        {
            item.RegDateLocal = item.RegDate?.GetSystemDate();
        }

        return new BaseCommandResponse<ResultSet<FormulaDto>>
        {
            Data = result
        };
    }
}
