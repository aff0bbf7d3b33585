/*
 * Marks one loan installment as manually settled, or removes that mark. The command names the
 * installment and the loan by code, plus the wanted state. The handler forwards all three to the
 * loan repository and then picks a success message based on the requested state.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Salary.Loan;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.Loan.Commands
{
    public class LoanSettleCommand : IRequest<BaseCommandResponse<bool>>
    {
        public long InstallmentCode { get; set; }
        public long Code { get; set; }
        public bool IsSettled { get; set; }
    }

    internal sealed class LoanSettleCommandHandler : IRequestHandler<LoanSettleCommand, BaseCommandResponse<bool>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly ITranslate _translate;

        public LoanSettleCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _translate = translate;
        }

        public async Task<BaseCommandResponse<bool>> Handle(LoanSettleCommand request, CancellationToken cancellationToken)
        {
             
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
            // The arguments go in the order state, installment code, loan code, which differs from
            // the order of the command's properties.
            await unitOfWork.LoanRepository.UpdateManualSettlementStateAsync(request.IsSettled, request.InstallmentCode, request.Code);
            // The message reflects the IsSettled value that was requested, not a state read back
            // from storage.
            return new BaseCommandResponse<bool>() { Data = true, Message = request.IsSettled ? _translate.GetValue("تسویه قسط با موفقیت انجام شد") : _translate.GetValue("برگشت از تسویه قسط با موفقیت انجام شد") };
        }
    }
}
