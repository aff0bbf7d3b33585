/*
 * Deletes the accounting documents of several production orders. For each order it sends a
 * DeleteDocumentCommand through MediatR, and when the delete reports no error it clears the
 * order's document number and logs the change. Orders are loaded as lite DTOs, with true passed as
 * the second argument. Each returned order is processed in turn, and its response message is
 * collected whether the delete failed or not. The handler returns Data true in every case;
 * per-order results appear only in the messages joined with "<br />".
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Production.Order;
using RENNOTIA.Valtelix.Application.Features.Accounting.Document.Commands;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Enums;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Production.Order.Commands;

public class DeleteOrderAccDocumentCommand : IRequest<BaseCommandResponse<bool>>
{
    public IEnumerable<long> Serials { get; set; } = default!;
}

internal sealed class DeleteOrderAccDocumentCommandHandler : IRequestHandler<DeleteOrderAccDocumentCommand, BaseCommandResponse<bool>>
{
    private IUnitOfWorkContext _unitOfWorkContext; private IMediator _mediator; private ITranslate _translate;
    public DeleteOrderAccDocumentCommandHandler(IUnitOfWorkContext unitOfWorkContext, IMediator mediator, ITranslate translate)
    {
        this._unitOfWorkContext = unitOfWorkContext; this._mediator = mediator; this._translate = translate;
    }

    public async Task<BaseCommandResponse<bool>> Handle(DeleteOrderAccDocumentCommand request, CancellationToken cancellationToken)
    {
        var uof = _unitOfWorkContext.GetUnitOfWork();

        var messages = new List<string>();

        // Only orders returned here are processed. An empty result gives Data true and an empty
        // message.
        IEnumerable<OrderLiteDto> orders = await uof.OrderRepository.GetLitesAsync(request.Serials, true);
        foreach (var order in orders)
        {
            // The accounting delete is sent first; the order's link is cleared and logged only when it
            // succeeds. Each order's step is awaited in turn.
            var response = await _mediator.Send(new DeleteDocumentCommand() { FiscalYear = order.FiscalYear, Numbers = [order.AccDocumentNumber!.Value], RequesterSystem = SystemModule.Production }, cancellationToken);
            if (!response.Error)
            {
                await uof.OrderRepository.UpdateAccDocumentNumberAsync(order.Serial, null);
                await uof.OrderRepository.InsertLogAsync(_translate.GetValue("حذف سند حسابداری کارت تولید"), "Edit", order.Serial.ToString());
            }
            // The message is added for both outcomes, so failures and successes are mixed in the
            // joined text in loop order.
            messages.Add(response.Message);
        }

        return new BaseCommandResponse<bool>() { Data = true, Message = messages.Join("<br />") };
    }
}
