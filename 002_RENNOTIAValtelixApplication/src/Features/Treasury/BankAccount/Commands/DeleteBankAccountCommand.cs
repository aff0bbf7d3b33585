using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.BankAccount;
using RENNOTIA.Valtelix.Application.Features.Accounting.DetailAccount.Commands;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.BankAccount.Commands
{
    public class DeleteBankAccountCommand : IRequest<BaseCommandResponse<bool>>
    {
        public long Code { get; set; }
    }


    /// <summary>
    /// Deletes the bank account and logs it, then tries to delete the linked detail account.
    /// </summary>
    internal sealed class DeleteBankAccountCommandHandler : IRequestHandler<DeleteBankAccountCommand, BaseCommandResponse<bool>>
    {
        private IUnitOfWorkContext _unitOfWorkContext;
        private ITranslate _translate;
        private IMediator _mediator;

        public DeleteBankAccountCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, IMediator mediator)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _translate = translate;
            _mediator = mediator;
        }

        public async Task<BaseCommandResponse<bool>> Handle(DeleteBankAccountCommand request, CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
            string message = "";

            // Read before the delete because DetailAccountCode and Name are still needed after the
            // row is gone.
            BankAccountDto bank = await unitOfWork.BankAccountRepository.GetAsync(request.Code);

            await unitOfWork.BankAccountRepository.DeleteAsync(request.Code);
            await unitOfWork.BankAccountRepository.InsertLogAsync(_translate.GetValue("حذف حساب بانکی"), "Del", request.Code.ToString());

            // Any exception from the detail-account delete is caught and dropped. The bank account
            // is already deleted, so Data stays true and only the extra message is lost.
            try
            {
                var response = await _mediator.Send(new DeleteDetailAccountCommand() { Code = bank.DetailAccountCode }, cancellationToken);
                message = response.Message;
            }
            catch { }

            // A message returned by the detail-account delete is added after an HTML line break.
            return new BaseCommandResponse<bool>()
            {
                Data = true,
                Message = string.Format(_translate.Format_Bank_DeleteSuccessfully, bank.Name) + (message.IsNotEmpty() ? "<br/>" + message : "")
            };


        }
    }
}
