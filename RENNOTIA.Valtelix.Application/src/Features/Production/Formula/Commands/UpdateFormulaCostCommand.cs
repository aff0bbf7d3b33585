/*
 * Updates one direct cost line of a formula. The handler builds a FormulaCost from the
 * CostTypeCode, Amount, Summary and Code that the command inherits from FormulaCostParamDto, hands
 * it to FormulaRepository.UpdateCostAsync and logs an Edit entry under the command's Serial.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Production.Formula;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.Production.Formula.Commands;

public class UpdateFormulaCostCommand : FormulaCostParamDto, IRequest<BaseCommandResponse<bool>>
{
    /// <summary>
    /// In the handler, Serial only keys the log entry; the cost line itself is identified by the
    /// inherited Code.
    /// </summary>
    public long Serial { get; set; }
    public FormulaCostParamDto Cost { get; set; }
}

internal sealed class UpdateFormulaCostCommandHandler : IRequestHandler<UpdateFormulaCostCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;

    public UpdateFormulaCostCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<bool>> Handle(UpdateFormulaCostCommand request, CancellationToken cancellationToken)
    {
        var response = new BaseCommandResponse<bool>();

        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // The amount goes in as text from decimal.ToString, which uses the current culture's
        // format, so 12.5 becomes "12,5" under a culture with a comma separator.
        var entity = new Domain.Entities.Production.FormulaAggregate.FormulaCost(request.CostTypeCode, request.Amount.ToString(), request.Summary, code: request.Code);

        await unitOfWork.FormulaRepository.UpdateCostAsync(entity);

        await unitOfWork.FormulaRepository.InsertLogAsync(_translate.GetValue("ویرایش هزینه مستقیم فرمول"), "Edit", request.Serial.ToString());

        response.Data = true;
        response.Message = _translate.GetValue("هزینه مستقیم فرمول با موفقیت ویرایش شد");

        return response;
    }
}
