/*
 * Removes the accounting documents of the given orders one by one through DeleteDocumentCommand,
 * tagged as coming from the production module. A successful deletion clears the order's stored
 * document number and writes an "Edit" log. The messages from every attempt are joined into one
 * reply.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Accounting.Document.Commands;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Enums;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Production.Order.Commands;
internal sealed class DeleteOrderAccDocumentCommandHandler : IRequestHandler<DeleteOrderAccDocumentCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly IMediator _mediator;
    private readonly ITranslate _translate;

    public DeleteOrderAccDocumentCommandHandler(
        IUnitOfWorkContext unitOfWorkContext,
        IMediator mediator,
        ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _mediator = mediator;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<bool>> Handle(DeleteOrderAccDocumentCommand request,CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        var messages = new List<string>();

        // Only orders that the repository returns are handled, so a serial with no matching order
        // produces no message at all.
        var orders= await unitOfWork.OrderRepository.GetLitesAsync(request.Serials);
        foreach (var order in orders)
        {
            if (!order.AccDocumentNumber.HasValue)
                continue;

            // The deletion request is sent first; the number is cleared on the card and logged
            // only when it succeeds. A card that has no accounting document is skipped above.
            var response = await _mediator.Send(new DeleteDocumentCommand
            {
                FiscalYear = order.FiscalYear,
                Numbers = [order.AccDocumentNumber.Value],
                RequesterSystem = SystemModule.Production
            }, cancellationToken);
            if (!response.Error)
            {
                await unitOfWork.OrderRepository.UpdateAccDocumentNumberAsync(order.Serial, null);
                await unitOfWork.OrderRepository.InsertLogAsync(_translate.GetValue("حذف سند حسابداری کارت تولید"), "Edit", order.Serial.ToString());
            }
            // The message is added whether or not the deletion failed, so one order's error does
            // not stop the others and shows up among the joined messages.
            messages.Add(response.Message);
        }

        // Data is true even when some or all deletions failed; callers must read the joined
        // Message to see per-order results.
        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = messages.Join("<br />")
        };
    }
}
