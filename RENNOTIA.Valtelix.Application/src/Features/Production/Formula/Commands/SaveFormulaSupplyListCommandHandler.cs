/*
 * Replaces the whole supply list of a formula. The handler deletes every detail row of the given
 * serial that is stored with the false flag, inserts the request's items as new FormulaDetail rows
 * numbered from 1, and writes an Edit log entry keyed by the serial. The same false flag is passed
 * to both the delete and each constructor, which keeps these rows apart from the waste rows that
 * the waste-list handler saves with true.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Production.Formula;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Production.FormulaAggregate;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.Production.Formula.Commands;

internal sealed class SaveFormulaSupplyListCommandHandler : IRequestHandler<SaveFormulaSupplyListCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;

    public SaveFormulaSupplyListCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<bool>> Handle(SaveFormulaSupplyListCommand request, CancellationToken cancellationToken)
    {
        var response = new BaseCommandResponse<bool>();

        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // The delete runs before the inserts so that saving a list again replaces the old rows
        // instead of adding to them.
        await unitOfWork.FormulaRepository.DeleteAllDetailAsync(request.Serial, false);

        // Rows are renumbered in list order, so three items get rows 1, 2 and 3 whatever their
        // earlier numbers were.
        int row = 1;
        // An empty list leaves the formula with no supply rows but still reports success; a null
        // List would throw here after the delete has already run.
        foreach (var item in request.List)
        {
            var entity = new FormulaDetail(request.Serial, item.ProductCode, item.ProductPropertyCode, item.Qty, item.UnitCode, item.Summary, item.Price, item.StoreCode, row, false);
            row += 1;
            await unitOfWork.FormulaRepository.InsertDetailAsync(entity);
        }

        await unitOfWork.FormulaRepository.InsertLogAsync(_translate.GetValue("ایجاد لیست مواد مصرفی فرمول"), "Edit", request.Serial.ToString());

        response.Data = true;
        response.Message = _translate.GetValue("مواد مصرفی فرمول با موفقیت ثبت شد");

        return response;
    }
}
