/*
 * Gathers the invoice views of several orders chosen for merging. It sends one
 * GetOrderingInvoiceQuery for each serial and fiscal-year pair and returns the results, in input
 * order, through BaseCommandResponse.Success.
 */
namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Queries;

public class GetSelectedOrdersForMergeQuery : IRequest<BaseCommandResponse<IEnumerable<OrderingInvoiceDto>>>
{
    public List<MergeOrderDto> MergeOrderInfo { get; set; }
}

internal sealed class GetSelectedOrdersForMergeQueryHandler : IRequestHandler<GetSelectedOrdersForMergeQuery, BaseCommandResponse<IEnumerable<OrderingInvoiceDto>>>
{
    private readonly IMediator _mediator;
    public GetSelectedOrdersForMergeQueryHandler(IMediator mediator)
    {
        _mediator = mediator;
    }




    public async Task<BaseCommandResponse<IEnumerable<OrderingInvoiceDto>>> Handle(GetSelectedOrdersForMergeQuery request, CancellationToken ct)
    {
        var result = new List<OrderingInvoiceDto>();
        // Orders are fetched one after another. An order without an invoice adds a null entry
        // instead of being skipped, so the result has one entry per input item.
        foreach (var item in request.MergeOrderInfo)
        {
            var orderDetail = await _mediator.Send(new GetOrderingInvoiceQuery
            {
                FiscalYear = item.FiscalYear,
                Serial = item.InvoiceSerial
            }, ct);
            result.Add(orderDetail.Data);
        }

        return BaseCommandResponse<IEnumerable<OrderingInvoiceDto>>.Success(result,
                                                            "عملیات با موفقیت انجام شد", "");
    }
}
