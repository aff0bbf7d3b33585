/*
 * Adds one direct cost to an existing formula by building a FormulaCost whose amount is passed as
 * text and inserting it. It then logs an "Edit" against the parent formula's serial and returns
 * the new cost's Code, not the formula serial.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Production.FormulaAggregate;

namespace RENNOTIA.Valtelix.Application.Features.Production.Formula.Commands;

internal sealed class CreateFormulaCostCommandHandler : IRequestHandler<CreateFormulaCostCommand, BaseCommandResponse<long>>
{
    #region Fields

    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;

    #endregion

    #region CTor

    public CreateFormulaCostCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }
    #endregion

    public async Task<BaseCommandResponse<long>> Handle(CreateFormulaCostCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // ثبت هزینه مستقیم در فرمول
        var entity = new FormulaCost(request.Cost.CostTypeCode, request.Cost.Amount.ToString(), request.Cost.Summary, request.Serial);
        await unitOfWork.FormulaRepository.InsertCostAsync(entity);

        await unitOfWork.FormulaRepository.InsertLogAsync(_translate.GetValue("ایجاد هزینه مستقیم فرمول"), "Edit", request.Serial.ToString());

        return new BaseCommandResponse<long> { Data = entity.Code, Message = _translate.GetValue("هزینه مستقیم فرمول با موفقیت ایجاد شد") };
    }
}
