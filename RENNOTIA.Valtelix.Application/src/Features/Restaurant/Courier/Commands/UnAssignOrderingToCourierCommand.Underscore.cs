/*
 * Removes one order from a courier. It loads the ordering by code, fetches its shop invoice
 * through a mediator query, and deletes the courier assignment of every invoice item for the given
 * correspondent. It returns true with a translated message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Sale.ShopInvoice.Queries;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Courier.Commands;

public class UnAssignOrderingToCourierCommand : IRequest<BaseCommandResponse<bool>>
{
    public long CorrespondentCode { get; set; }
    /// <summary>
    /// Resolved to its invoice, so every item of that invoice is unassigned, not just a single row.
    /// </summary>
    public long OrderingCode { get; set; }
}

internal sealed class UnAssignOrderingToCourierCommandHandler : IRequestHandler<UnAssignOrderingToCourierCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;
    private readonly IMediator _mediator;

    public UnAssignOrderingToCourierCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate
, IMediator mediator)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
        _mediator = mediator;
    }

    public async Task<BaseCommandResponse<bool>> Handle(UnAssignOrderingToCourierCommand request, CancellationToken cancellationToken)
    {


            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
            var ordering = await unitOfWork.OrderingRepository.GetAsync(request.OrderingCode, 0);
            // Unlike the assign handler, no cancellation token is passed to the invoice query
            // here.
            var invoice = (await _mediator.Send(new GetShopInvoiceQuery { Serial = ordering.InvoiceSerial, FiscalYear = ordering.InvoiceFiscalYear })).Data;
            foreach (var invoiceItem in invoice.Items)
            {


                // The correspondent code limits each delete to this courier's assignment of the
                // item.
                await unitOfWork.CourierRepository.DeleteOrderingAsync(invoiceItem.Code, request.CorrespondentCode);
            }
            // Data is true once every item has been processed.
            return new BaseCommandResponse<bool>() { Data = true, Message = _translate.GetValue("بازگشت سفارش با موفقیت انجام شد") };
        
    }
}
