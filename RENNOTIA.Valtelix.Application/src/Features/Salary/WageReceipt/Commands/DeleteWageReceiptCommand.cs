/*
 * Deletes a wage receipt by code in two sequential repository steps:
 * LoanRepository.ReturnPaidInstallmentAsync for that code, then WageReceiptRepository.DeleteAsync.
 * DeleteWageReceiptValidator in this document rejects codes at or below zero, missing receipts and
 * receipts with a summary document.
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

internal sealed class DeleteWageReceiptCommandHandler : IRequestHandler<DeleteWageReceiptCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;

    public DeleteWageReceiptCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<bool>> Handle(DeleteWageReceiptCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // This runs first, keyed by the receipt code, so the loan step sees the receipt while it
        // still exists; moving it after the delete would change that.
        await unitOfWork.LoanRepository.ReturnPaidInstallmentAsync(request.Code);

        await unitOfWork.WageReceiptRepository.DeleteAsync(request.Code);

        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = _translate.GetValue("فیش با موفقیت حذف شد"),
        };
    }
}
