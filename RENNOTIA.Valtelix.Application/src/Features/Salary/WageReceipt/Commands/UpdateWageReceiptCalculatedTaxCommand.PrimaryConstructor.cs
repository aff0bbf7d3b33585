/*
 * Stores system-calculated tax amounts for a batch of wage receipts. Each incoming DTO becomes a
 * domain WageReceipt built from its code and tax amount. The whole list then goes to the
 * repository in one UpdateCalculatedTaxAsync call, and the handler returns true with a translated
 * message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Salary.WageReceipt;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.WageReceipt.Commands;

public class UpdateWageReceiptCalculatedTaxCommand : IRequest<BaseCommandResponse<bool>>
{
    public IEnumerable<WageReceiptCalculatedTaxParamDto> WageReceipts { get; set; }
}

internal sealed class UpdateWageReceiptCalculatedTaxCommandHandler(IUnitOfWorkContext unitOfWorkContext,
    ITranslate translate) : IRequestHandler<UpdateWageReceiptCalculatedTaxCommand,BaseCommandResponse<bool>>
{
    public async Task<BaseCommandResponse<bool>> Handle(UpdateWageReceiptCalculatedTaxCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();
        var wageReceiptsDomain = new List<Domain.Entities.Salary.WageReceipt>();
        // An empty WageReceipts collection still reaches the repository as an empty list. A null
        // collection throws here in the foreach.
        foreach (var wageReceiptDto in request.WageReceipts)
        {
            // The explicit cast converts CalculatedTaxAmount to the decimal that this entity
            // constructor takes.
            wageReceiptsDomain.Add(new Domain.Entities.Salary.WageReceipt(wageReceiptDto.Code,(decimal)wageReceiptDto.CalculatedTaxAmount));
        }
        
        await unitOfWork.WageReceiptRepository.UpdateCalculatedTaxAsync(wageReceiptsDomain);
        return new BaseCommandResponse<bool> { Data=true, Message = translate.GetValue("ثبت مالیات محاسبه شده توسط سیستم با موفقیت انجام شد")};
    }
}
