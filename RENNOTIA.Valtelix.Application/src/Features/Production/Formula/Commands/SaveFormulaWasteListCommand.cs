/*
 * Defines the command and handler that replace a formula's waste list, following the same steps as
 * the supply-list save but with the true flag. The handler deletes the serial's existing true-flag
 * detail rows, inserts each item as a FormulaDetail carrying its AbsorptionPercent and a row
 * number counted from 1, and then logs an Edit entry for the serial.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Production.Formula;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.Production.Formula.Commands;

public class SaveFormulaWasteListCommand : IRequest<BaseCommandResponse<bool>>
{
    /// <summary>
    /// Items are saved in enumeration order, and that order sets their row numbers.
    /// </summary>
    public IEnumerable<FormulaWasteParamDto> List { get; set; }
    public long Serial { get; set; }
}

internal sealed class SaveFormulaWasteListCommandHandler : IRequestHandler<SaveFormulaWasteListCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;

    public SaveFormulaWasteListCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<bool>> Handle(SaveFormulaWasteListCommand request, CancellationToken cancellationToken)
    {
        var response = new BaseCommandResponse<bool>();

        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // The delete runs first so that saving the list again does not duplicate rows; a null List
        // would throw in the loop after this delete has already run.
        await unitOfWork.FormulaRepository.DeleteAllDetailAsync(request.Serial, true);

        int row = 1;
        foreach (var item in request.List)
        {
            // Unlike the supply rows, each waste row also stores the item's AbsorptionPercent.
            var entity = new Domain.Entities.Production.FormulaAggregate.FormulaDetail(request.Serial, item.ProductCode, item.ProductPropertyCode, item.Qty, item.UnitCode, item.Summary, item.Price, item.StoreCode, row, true, item.AbsorptionPercent);
            row += 1;
            await unitOfWork.FormulaRepository.InsertDetailAsync(entity);
        }

        await unitOfWork.FormulaRepository.InsertLogAsync(_translate.GetValue("ایجاد لیست ضایعات فرمول"), "Edit", request.Serial.ToString());

        response.Data = true;
        response.Message = _translate.GetValue("ضایعات فرمول با موفقیت ثبت شد");

        return response;
    }
}
