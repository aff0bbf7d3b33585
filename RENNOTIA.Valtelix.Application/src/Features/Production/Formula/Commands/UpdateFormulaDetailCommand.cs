/*
 * Edits a single supply line of a formula. The command pairs the formula Serial with one
 * FormulaSupplyParamDto, and the handler maps that DTO to a FormulaDetail, passes it to
 * FormulaRepository.UpdateDetailAsync and writes an Edit log entry for the serial.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Production.Formula;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.Production.Formula.Commands;

public class UpdateFormulaDetailCommand : IRequest<BaseCommandResponse<bool>>
{
    public long Serial { get; set; }
    /// <summary>
    /// Detail must be set, because the handler reads every field of the new entity from it.
    /// </summary>
    public FormulaSupplyParamDto Detail { get; set; }
}

internal sealed class UpdateFormulaDetailCommandHandler : IRequestHandler<UpdateFormulaDetailCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;

    public UpdateFormulaDetailCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<bool>> Handle(UpdateFormulaDetailCommand request, CancellationToken cancellationToken)
    {
        var response = new BaseCommandResponse<bool>();

        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // This constructor overload takes the serial and the line code last and has no row number
        // or waste flag, unlike the list-save handlers; a missing Code becomes 0 through
        // GetValueOrDefault.
        var entity = new Domain.Entities.Production.FormulaAggregate.FormulaDetail(request.Detail.ProductCode, request.Detail.ProductPropertyCode, request.Detail.Qty, request.Detail.UnitCode, request.Detail.Summary, request.Detail.Price, request.Detail.StoreCode, request.Serial, request.Detail.Code.GetValueOrDefault());

        await unitOfWork.FormulaRepository.UpdateDetailAsync(entity);

        await unitOfWork.FormulaRepository.InsertLogAsync(_translate.GetValue("ویرایش جزییات فرمول"), "Edit", request.Serial.ToString());

        response.Data = true;
        response.Message = _translate.GetValue("ویرایش جزییات فرمول با موفقیت انجام شد");

        return response;
    }
}
