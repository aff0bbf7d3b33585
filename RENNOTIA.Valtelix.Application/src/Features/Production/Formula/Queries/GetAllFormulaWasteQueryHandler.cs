/*
 * Reads a formula's waste rows and replaces placeholder tokens in Price with translated display
 * labels. The ResultSet is otherwise returned unchanged.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Production.Formula;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Production.Formula.Queries;

internal sealed class GetAllFormulaWasteQueryHandler : IRequestHandler<GetAllFormulaWasteQuery, BaseCommandResponse<ResultSet<FormulaWasteDto>>> {
    #region Fields

    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;

    #endregion

    #region Constructors

    public GetAllFormulaWasteQueryHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate) {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }

    #endregion

    #region Methods

    public async Task<BaseCommandResponse<ResultSet<FormulaWasteDto>>>
        Handle(GetAllFormulaWasteQuery request, CancellationToken cancellationToken) {
        // CopyFormulaCommandHandler calls this same repository method directly and keeps the raw
        // tokens; only this query swaps them for labels.
        var list = await _unitOfWorkContext.GetUnitOfWork()
                                           .FormulaRepository.GetAllWasteAsync(request.Serial);
        // Items are edited in place inside list.Result, so the response carries the changed
        // objects. Each token is matched exactly and case-sensitively. For example, a Price of
        // "@Last_Buy" becomes the text GetValue returns for its label, while a numeric Price or
        // any other text is left as is.
        foreach (var item in list.Result) {
            if (item.Price == "@Average_Buy")
                item.Price = _translate.GetValue("میانگین قیمت وارده ها");
            if (item.Price == "@Last_Buy")
                item.Price = _translate.GetValue("آخرین قیمت وارده ها");
            if (item.Price == "@Default_Buy")
                item.Price = _translate.GetValue("قیمت پیش فرض خرید");
            if (item.Price == "@Default_Sale")
                item.Price = _translate.GetValue("قیمت پیش فرض فروش");
        }

        var response = new BaseCommandResponse<ResultSet<FormulaWasteDto>> {
                                                                                Data = list
                                                                            };
        return response;
    }

    #endregion
}
