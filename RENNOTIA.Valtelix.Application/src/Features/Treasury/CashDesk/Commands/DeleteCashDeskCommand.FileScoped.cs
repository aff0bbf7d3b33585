/*
 * Deletes a cash desk and then tries to delete its linked detail account through MediatR. Any
 * exception from the account deletion is swallowed. A non-empty message from that deletion is
 * appended after a <br/> to the translated success text.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.CashDesk;
using RENNOTIA.Valtelix.Application.Features.Accounting.DetailAccount.Commands;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.CashDesk.Commands;

public class DeleteCashDeskCommand : IRequest<BaseCommandResponse<bool>>
{
    public long Code { get; set; }

}

internal sealed class DeleteCashDeskCommandHandler
    (IUnitOfWorkContext unitOfWorkContext, ITranslate translate, IMediator mediator) : IRequestHandler<DeleteCashDeskCommand, BaseCommandResponse<bool>>
{
    private IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;
    private readonly ITranslate translate = translate;
    private readonly IMediator _mediator = mediator;

    public async Task<BaseCommandResponse<bool>> Handle(DeleteCashDeskCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();


        string message = "";

        // Read before DeleteAsync so that the linked detail account code is captured while the
        // desk still exists.
        CashDeskDetailDto cashDesk = await unitOfWork.CashDeskRepository.GetAsync(request.Code);

        await unitOfWork.CashDeskRepository.DeleteAsync(request.Code);

        if (cashDesk.DetailAccountCode.HasValue)
        {
            // Any exception here is caught and ignored, so the desk deletion still reports success
            // and message stays empty.
            try
            {
                var genericResponse = await _mediator.Send(new DeleteDetailAccountCommand { Code = cashDesk.DetailAccountCode.Value }, cancellationToken);
                message = genericResponse.Message;
            }
            catch
            {
            }
        }

        // Data is true on every path that returns. Example: if the account deletion returns
        // message M, the result is the success text, then "<br/>", then M.
        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = translate.GetValue("صندوق خزانه با موفقیت حذف شد")
                + (message.IsNotEmpty() ? "<br/>" + message : "")
        };
    }
}
