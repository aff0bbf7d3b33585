/*
 * Deletes a wage receipt by code. It first calls the loan repository to return the installments
 * paid through that receipt, then deletes the receipt and returns true with a translated message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.WageReceipt.Commands;

public class DeleteWageReceiptCommand : IRequest<BaseCommandResponse<bool>>
{
    public long Code { get; set; }
}

internal sealed class DeleteWageReceiptCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate) : IRequestHandler<DeleteWageReceiptCommand,BaseCommandResponse<bool>>
{
    public async Task<BaseCommandResponse<bool>> Handle(DeleteWageReceiptCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();
        // The order is kept: installments tied to the code are returned first, and only then is
        // the receipt itself deleted.
        await unitOfWork.LoanRepository.ReturnPaidInstallmentAsync(request.Code);
       
        await unitOfWork.WageReceiptRepository.DeleteAsync(request.Code);
        return new BaseCommandResponse<bool> { Data = true, Message = translate.GetValue("فیش با موفقیت حذف شد") };
    }
}
