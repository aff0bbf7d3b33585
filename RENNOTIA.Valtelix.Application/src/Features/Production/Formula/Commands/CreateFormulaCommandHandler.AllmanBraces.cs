/*
 * Creates a formula header by building a Formula entity from the request and inserting it. It then
 * writes an "Ins" log entry keyed by the entity's serial and returns that serial with a translated
 * success message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Production.FormulaAggregate;

namespace RENNOTIA.Valtelix.Application.Features.Production.Formula.Commands;

internal sealed class CreateFormulaCommandHandler : IRequestHandler<CreateFormulaCommand, BaseCommandResponse<long>>
{
    #region Fields

    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;

    #endregion

    #region CTor

    public CreateFormulaCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }

    #endregion

    public async Task<BaseCommandResponse<long>> Handle(CreateFormulaCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // request.Serial is passed through as the last argument and may be null;
        // CopyFormulaCommandHandler always leaves it null.
        var entity = new Domain.Entities.Production.FormulaAggregate.Formula(
            request.Name,
            request.ProductCode,
            request.ProductPropertyCode,
            request.UnitCode,
            request.StoreCode,
            request.Version,
            request.Summary,
            request.RegDate,
            request.Serial);
        await unitOfWork.FormulaRepository.InsertAsync(entity);

        // The log and the response both read entity.Serial after InsertAsync, so they carry
        // whatever serial the entity holds once it has been inserted.
        await unitOfWork.FormulaRepository.InsertLogAsync(_translate.GetValue("ایجاد فرمول جدید"), "Ins", entity.Serial.ToString());

        return new BaseCommandResponse<long> { Data = entity.Serial, Message = _translate.GetValue("فرمول با موفقیت ایجاد شد") };
    }
}
