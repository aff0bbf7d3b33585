/*
 * Loads a formula's supply lines from the repository by serial, rewrites in place any Price that
 * exactly matches one of four reserved codes into a translated label, and returns the same rows
 * inside a response.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Production.Formula;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Production.Formula.Queries;

/// <summary>
/// Returns the supply lines of a formula. Price holds either a value or a price-source code.
/// </summary>
public class GetAllFormulaSupplyQuery : IRequest<BaseCommandResponse<ResultSet<FormulaSupplyDto>>>
{
    /// <summary>
    /// Passed unchanged to GetAllSupplyAsync; the handler does not check it, so a zero or unknown
    /// serial gets whatever rows the repository returns.
    /// </summary>
    public long Serial { get; set; }
}

internal sealed class GetAllFormulaSupplyQueryHandler : IRequestHandler<GetAllFormulaSupplyQuery, BaseCommandResponse<ResultSet<FormulaSupplyDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;
    public GetAllFormulaSupplyQueryHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<ResultSet<FormulaSupplyDto>>> Handle(GetAllFormulaSupplyQuery request, CancellationToken cancellationToken)
    {
        var result = await _unitOfWorkContext.GetUnitOfWork().FormulaRepository.GetAllSupplyAsync(request.Serial);

        // Known price-source codes are replaced by translated labels. Any other Price, such as a
        // literal number, is left as stored.
        foreach (var item in result.Result)
        {
            // The four tests are separate ifs, so each later test sees the value already rewritten
            // by an earlier one. For example, "@Last_Buy" fails this test, then matches the next
            // one and becomes a label.
            if (item.Price == "@Average_Buy")
            {
                item.Price = _translate.GetValue("میانگین قیمت وارده ها");
            }

            if (item.Price == "@Last_Buy")
            {
                item.Price = _translate.GetValue("آخرین قیمت وارده ها");
            }

            if (item.Price == "@Default_Buy")
            {
                item.Price = _translate.GetValue("قیمت پیش فرض خرید");
            }

            if (item.Price == "@Default_Sale")
            {
                item.Price = _translate.GetValue("قیمت پیش فرض فروش");
            }
        }

        // Only Data is set, holding the same row objects changed in the loop.
        return new BaseCommandResponse<ResultSet<FormulaSupplyDto>>
        {
            Data = result
        };
    }
}
