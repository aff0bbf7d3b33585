/*
 * Deletes a cash desk by code, then tries to delete its linked detail account through
 * DeleteDetailAccountCommand. The desk is read before it is deleted, so its DetailAccountCode is
 * still known afterwards. Any message from the account deletion is appended to the success text
 * after a "<br/>" separator.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Accounting.DetailAccount.Commands;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.CashDesk.Commands
{
    public class DeleteCashDeskCommand : IRequest<BaseCommandResponse<bool>>
    {
        public long Code { get; set; }
    }

    internal sealed class DeleteCashDeskCommandHandler : IRequestHandler<DeleteCashDeskCommand, BaseCommandResponse<bool>>
    {

        IUnitOfWorkContext _unitOfWorkContext;
        ITranslate _translate;
        IMediator _mediator;

        public DeleteCashDeskCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, IMediator mediator)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _translate = translate;
            _mediator = mediator;
        }

        public async Task<BaseCommandResponse<bool>> Handle(DeleteCashDeskCommand request, CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

            var message = "";
            // This read must come before DeleteAsync; once the row is gone, the linked account
            // code could no longer be found.
            var cashDesk = await unitOfWork.CashDeskRepository.GetAsync(request.Code);
            await unitOfWork.CashDeskRepository.DeleteAsync(request.Code);

            // Desks with no detail account skip the second delete and return only the desk
            // message.
            if(cashDesk.DetailAccountCode.HasValue)
            {
                // An exception from the account deletion is swallowed, so message stays empty and
                // the response still reports success.
                try
                {
                  var result =  await _mediator.Send(new DeleteDetailAccountCommand()
                    {
                        Code = cashDesk.DetailAccountCode.Value
                    }, cancellationToken);
                    message=result.Message;
                }
                catch { }
              
            }

            return new BaseCommandResponse<bool>()
            {
                Data = true,
                Message = _translate.GetValue("صندوق خزانه با موفقیت حذف شد") + (message.IsNotEmpty() ? "<br/>" + message : "")
            };
        }
    }
}
