/*
 * Marks one loan installment as settled, or reverses that settlement, by hand. The handler
 * forwards the flag, the installment code and the loan code to the repository, and picks the reply
 * message from the same flag.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.Salary.Loan.Commands;

public class LoanSettleCommand : IRequest<BaseCommandResponse<bool>>
{
    public long InstallmentCode { get; set; }
    public long Code { get; set; }
    public bool IsSettled { get; set; }
}

internal sealed class LoanSettleCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate) : IRequestHandler<LoanSettleCommand, BaseCommandResponse<bool>>
{
    public async Task<BaseCommandResponse<bool>> Handle(LoanSettleCommand request, CancellationToken cancellationToken)
    {
        await unitOfWorkContext.GetUnitOfWork().LoanRepository.UpdateManualSettlementStateAsync(request.IsSettled, request.InstallmentCode, request.Code);
        
        // IsSettled true gives the settlement text and false gives the reversal text; for example,
        // IsSettled=false still returns Data=true, with the reversal message.
        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = request.IsSettled ? translate.GetValue("تسویه قسط با موفقیت انجام شد") : translate.GetValue("برگشت از تسویه قسط با موفقیت انجام شد")
        };
    }
}
