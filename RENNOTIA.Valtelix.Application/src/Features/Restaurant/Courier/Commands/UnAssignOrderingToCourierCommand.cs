/*
 * Removes one ordering from a courier. The handler loads the ordering, fetches its shop invoice
 * through the mediator by serial and fiscal year, and deletes the courier row of each invoice item
 * for the given correspondent, undoing the rows the assign handler inserts.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Sale.ShopInvoice.Queries;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Courier.Commands;

public class UnAssignOrderingToCourierCommand : IRequest<BaseCommandResponse<bool>>
{
    public long CorrespondentCode { get; set; }

    public long OrderingCode { get; set; }
}

internal sealed class UnAssignOrderingToCourierCommandHandler : IRequestHandler<UnAssignOrderingToCourierCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext unitOfWorkContext;
    private readonly ITranslate translate;
    private readonly IMediator mediator;

    public UnAssignOrderingToCourierCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, IMediator mediator)
    {
        this.unitOfWorkContext = unitOfWorkContext;
        this.translate = translate;
        this.mediator = mediator;
    }

    public async Task<BaseCommandResponse<bool>> Handle(UnAssignOrderingToCourierCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        // The ordering and its invoice are both dereferenced without null checks, so both must
        // exist.
        var ordering = await unitOfWork.OrderingRepository.GetAsync(request.OrderingCode);
        // The query is sent with a fresh CancellationToken, not with the handler's token.
        var invoice = (await mediator.Send(new GetShopInvoiceQuery
        {
            Serial = ordering.InvoiceSerial,
            FiscalYear = ordering.InvoiceFiscalYear
        }, new CancellationToken())).Data;

        foreach (var invoiceItem in invoice.Items)
        {
            // Unlike the reassign delete in the assign handler, this call passes the correspondent
            // code as well as the item code.
            await unitOfWork.CourierRepository.DeleteOrderingAsync(invoiceItem.Code, request.CorrespondentCode);
        }

        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = translate.GetValue("بازگشت سفارش با موفقیت انجام شد")
        };
    }
}
