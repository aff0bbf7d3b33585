/*
 * Answers a MediatR request for the waste rows of one formula. The handler loads the rows from the
 * formula repository by serial and swaps any price-source placeholder token in a row's Price for a
 * translated label. It then wraps the rows in a BaseCommandResponse.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Production.Formula;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Production.Formula.Queries;

public class GetAllFormulaWasteQuery : IRequest<BaseCommandResponse<ResultSet<FormulaWasteDto>>>
{
    /// <summary>
    /// Serial of the formula whose waste rows are read; it is passed straight to the repository
    /// with no check here.
    /// </summary>
    public long Serial { get; set; }
}

internal sealed class GetAllFormulaWasteQueryHandler : IRequestHandler<GetAllFormulaWasteQuery, BaseCommandResponse<ResultSet<FormulaWasteDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;
    public GetAllFormulaWasteQueryHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<ResultSet<FormulaWasteDto>>> Handle(GetAllFormulaWasteQuery request, CancellationToken cancellationToken)
    {
        var result = await _unitOfWorkContext.GetUnitOfWork().FormulaRepository.GetAllWasteAsync(request.Serial);

        // Rows are edited in place, so the ResultSet returned in Data carries the replaced labels.
        // A Price of "@Last_Buy" becomes its translated label, while a numeric text such as "1200"
        // matches no token and is left as it is.
        foreach (var item in result.Result)
        {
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

        return new BaseCommandResponse<ResultSet<FormulaWasteDto>>
        {
            Data = result
        };
    }
}
