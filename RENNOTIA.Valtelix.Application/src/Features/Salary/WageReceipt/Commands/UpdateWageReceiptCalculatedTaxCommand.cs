/*
 * Saves system-calculated tax amounts for several wage receipts in one call. The handler turns
 * each incoming code and tax pair into a WageReceipt entity built with the two-value constructor,
 * collects the entities in a list and passes the whole list to UpdateCalculatedTaxAsync.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Salary.WageReceipt;
using RENNOTIA.Valtelix.Application.Responses;
using WageReceiptEntity = RENNOTIA.Valtelix.Domain.Entities.Salary.WageReceipt;

namespace RENNOTIA.Valtelix.Application.Features.Salary.WageReceipt.Commands;

public class UpdateWageReceiptCalculatedTaxCommand : IRequest<BaseCommandResponse<bool>>
{
    public IEnumerable<WageReceiptCalculatedTaxParamDto> WageReceipts { get; set; }
}

internal sealed class UpdateWageReceiptCalculatedTaxCommandHandler : IRequestHandler<UpdateWageReceiptCalculatedTaxCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;

    public UpdateWageReceiptCalculatedTaxCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<bool>> Handle(UpdateWageReceiptCalculatedTaxCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        var wageReceipts = new List<WageReceiptEntity>();
        // WageReceipts must not be null, because foreach over null throws. An empty sequence
        // yields an empty list, and the repository is still called.
        foreach (var wageReceiptParam in request.WageReceipts)
        {
            // CalculatedTaxAmount is cast explicitly to decimal before it reaches the entity.
            wageReceipts.Add(new WageReceiptEntity(wageReceiptParam.Code, (decimal)wageReceiptParam.CalculatedTaxAmount));
        }

        await unitOfWork.WageReceiptRepository.UpdateCalculatedTaxAsync(wageReceipts);

        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = _translate.GetValue("ثبت مالیات محاسبه شده توسط سیستم با موفقیت انجام شد"),
        };
    }
}
