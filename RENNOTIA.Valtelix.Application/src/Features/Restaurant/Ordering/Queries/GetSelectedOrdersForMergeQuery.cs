/*
 * Gathers several ordering invoices for a merge. It sends one GetOrderingInvoiceQuery through
 * MediatR for each selected order and collects the results in input order. It then returns them in
 * a success response with a fixed message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Ordering;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Queries
{
    public class GetSelectedOrdersForMergeQuery : IRequest<BaseCommandResponse<IEnumerable<OrderingInvoiceDto>>>
    {
        public List<MergeOrderDto> MergeOrderInfo { get; set; }
    }
    internal sealed class GetSelectedOrdersForMergeQueryHandler : IRequestHandler<GetSelectedOrdersForMergeQuery, BaseCommandResponse<IEnumerable<OrderingInvoiceDto>>>
    {
        private readonly IMediator mediator;

        public GetSelectedOrdersForMergeQueryHandler(IMediator mediator)
        {
            this.mediator = mediator;
        }

        public async Task<BaseCommandResponse<IEnumerable<OrderingInvoiceDto>>> Handle(GetSelectedOrdersForMergeQuery request, CancellationToken ct)
        {
            List<OrderingInvoiceDto> result = new();

            // The calls run one after another, each awaited, and all share the caller's
            // cancellation token. An invoice that is not found adds a null entry to the list
            // rather than being skipped.
            foreach(var item in request.MergeOrderInfo)
            {
                var invoice = (await mediator.Send(new GetOrderingInvoiceQuery { FiscalYear= item.FiscalYear, Serial= item.InvoiceSerial },ct)).Data;
                result.Add(invoice);
            }
            return BaseCommandResponse<IEnumerable<OrderingInvoiceDto>>.Success(result, "عملیات با موفقیت انجام شد", "");
        }
    }
}
