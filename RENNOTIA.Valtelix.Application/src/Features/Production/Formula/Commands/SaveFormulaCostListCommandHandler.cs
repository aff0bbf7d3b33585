/*
 * Replaces the whole direct-cost list of a formula. Every existing cost for the serial is deleted,
 * each entry in the request's list is inserted as a new FormulaCost, and a single "Edit" log entry
 * covers the batch. CopyFormulaCommandHandler uses it to fill the new formula's costs.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Production.FormulaAggregate;

namespace RENNOTIA.Valtelix.Application.Features.Production.Formula.Commands;

internal sealed class SaveFormulaCostListCommandHandler : IRequestHandler<SaveFormulaCostListCommand, BaseCommandResponse<bool>>
{
    #region Fields

    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;

    #endregion

    #region CTor

    public SaveFormulaCostListCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }

    #endregion

    public async Task<BaseCommandResponse<bool>> Handle(SaveFormulaCostListCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // Deleting first makes the call a full replacement: an empty list leaves the formula with
        // no costs, and duplicate entries become duplicate rows.
        await unitOfWork.FormulaRepository.DeleteAllCostAsync(request.Serial);

        foreach (var cost in request.List)
        {
            // The amount goes in as its ToString() text, the same way as in
            // CreateFormulaCostCommandHandler.
            var entity = new FormulaCost(cost.CostTypeCode, cost.Amount.ToString(), cost.Summary, request.Serial);
            await unitOfWork.FormulaRepository.InsertCostAsync(entity);
        }

        await unitOfWork.FormulaRepository.InsertLogAsync(_translate.GetValue("ایجاد لیست هزینه مستقیم فرمول"), "Edit", request.Serial.ToString());

        return new BaseCommandResponse<bool> { Data = true, Message = _translate.GetValue("هزینه مستقیم فرمول با موفقیت ثبت شد") };
    }
}
