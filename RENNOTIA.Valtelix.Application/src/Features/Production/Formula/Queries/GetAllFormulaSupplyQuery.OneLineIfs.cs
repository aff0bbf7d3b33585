/*
 * Reads a formula's supply rows through the unit of work and swaps placeholder price tokens for
 * translated labels before returning them. The query carries only the formula serial. The handler
 * gets a unit of work from the context and asks the formula repository for the supply rows. It
 * then rewrites each row's Price in place when it equals one of four tokens, and leaves any other
 * value unchanged. The same result object is returned inside the response, so callers see the
 * rewritten rows.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Production.Formula;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Production.Formula.Queries;

public class GetAllFormulaSupplyQuery: IRequest<BaseCommandResponse<ResultSet<FormulaSupplyDto>>>
{
    public long Serial { get; set; }
}

internal sealed class GetAllFormulaSupplyQueryHandler : IRequestHandler<GetAllFormulaSupplyQuery, BaseCommandResponse<ResultSet<FormulaSupplyDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;private ITranslate _translate;
    public GetAllFormulaSupplyQueryHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        this._translate = translate;
    }

    public async Task<BaseCommandResponse<ResultSet<FormulaSupplyDto>>> Handle(GetAllFormulaSupplyQuery request, CancellationToken cancellationToken)
    {
        IUnitOfWork uof = _unitOfWorkContext.GetUnitOfWork();

        var data = await uof.FormulaRepository.GetAllSupplyAsync(request.Serial);
        foreach (var item in data.Result) {
            // The comparison is ordinal string equality, so a token with different casing or extra
            // spaces is left as it is.
            if (item.Price == "@Average_Buy")
                item.Price = _translate.GetValue("میانگین قیمت وارده ها");
            if (item.Price == "@Last_Buy")
                item.Price = _translate.GetValue("آخرین قیمت وارده ها");

            if (item.Price == "@Default_Buy")
                item.Price = _translate.GetValue("قیمت پیش فرض خرید");

            if (item.Price == "@Default_Sale")
                item.Price = _translate.GetValue("قیمت پیش فرض فروش");

        }
        return new BaseCommandResponse<ResultSet<FormulaSupplyDto>>() { Data = data };
    }
}
