/*
 * Builds the invoice view of an order from the current database. The handler fills in a missing
 * fiscal year from the login and loads the invoice header. Only when a header is found does it
 * load the invoice-charge product list through the mediator, the settlement rows and the item
 * rows. Charge-product items are marked IsPrimary false and kept out of SumPrice, while the other
 * totals add up every item. GetSelectedOrdersForMergeQuery sends this query once for each order.
 */
namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Queries;

public class GetOrderingInvoiceQuery : IRequest<BaseCommandResponse<OrderingInvoiceDto>>
{
    public long Serial { get; set; }
    public short FiscalYear { get; set; }
}

internal sealed class GetOrderingInvoiceQueryHandler : IRequestHandler<GetOrderingInvoiceQuery, BaseCommandResponse<OrderingInvoiceDto>>
{
    private readonly IMediator _mediator;
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITokenHelper _tokenHelper;
    public GetOrderingInvoiceQueryHandler(IMediator mediator, IUnitOfWorkContext unitOfWorkContext, ITokenHelper tokenHelper)
    {
        _mediator = mediator;
        _unitOfWorkContext = unitOfWorkContext;
        _tokenHelper = tokenHelper;
    }



    public async Task<BaseCommandResponse<OrderingInvoiceDto>> Handle(GetOrderingInvoiceQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // A FiscalYear of 0 is replaced by the login's current year and written back onto the
        // request; if there is no login info, it stays 0.
        if (request.FiscalYear == 0 && _tokenHelper != null && _tokenHelper.LoginInfo != null)
        {
            request.FiscalYear = _tokenHelper.LoginInfo.CurrentYear.ToShort();
        }

        var result = await unitOfWork.OrderingRepository.GetInvoiceAsync(request.Serial, request.FiscalYear);

        if (result != null)
        {

            var resultFinancialDoc =
                      await _mediator.Send(new GetSefarooInvoiceChargeQuery());
            var productCodeService = new List<long>();
            if (resultFinancialDoc.Data != null && resultFinancialDoc.Data.Any())
            {
                productCodeService.AddRange(resultFinancialDoc.Data.Select(x => x.ProductCode));
            }

            result.DateLocal = result.Date.GetSystemDate();
            result.SettleItems = await unitOfWork.BaseFactorRepository.GetShopInvoiceSettlementAsync(request.Serial, request.FiscalYear);

            var itms = await unitOfWork.BaseFactorRepository.GetShopInvoiceItemAsync(request.Serial, request.FiscalYear);
            // Unlike the by-database handler, this projection also copies HasAutoOpenModifier and
            // Units.
            result.Items = itms.Select(x => new OrderingInvoiceItemDto
            {
                Code = x.Code,
                Discount = x.Discount,
                IsPrimary = !productCodeService.Contains(x.ProductCode),
                Modifiers = x.Modifiers,
                NetPrice = x.NetPrice,
                ProductCode = x.ProductCode,
                ProductName = x.ProductName,
                ProductNature = x.ProductNature,
                ProductPropertyCode = x.ProductPropertyCode,
                Qty = x.Qty,
                StoreCode = x.StoreCode,
                StoreName = x.StoreName,
                Summary = x.Summary,
                Tax = x.Tax,
                Toll = x.Toll,
                SumPrice = x.SumPrice,
                UnitCode = x.UnitCode,
                ValueAdded = x.ValueAdded,
                HasAutoOpenModifier = x.HasAutoOpenModifier,
                Units = x.Units
            });
            // Only SumPrice leaves out charge lines; for example, a 50 item plus a 10 charge line
            // give a SumPrice of 50, while SumDiscount, SumValueAdded and SumNetPrice include both
            // lines.
            result.SumPrice = result.Items.Where(x => !productCodeService.Contains(x.ProductCode)).Sum(x => x.SumPrice);
            result.SumDiscount = result.Items.Sum(x => x.Discount);
            result.SumValueAdded = result.Items.Sum(x => x.ValueAdded);
            result.SumNetPrice = result.Items.Sum(x => x.NetPrice);
            // Each settlement row that has a TrackingDate gets a local date string; rows without
            // one get null.
            foreach (var ss in result.SettleItems)
            {
                ss.TrackingDateLocal = ss.TrackingDate?.GetSystemDate();
            }
        }

        return new BaseCommandResponse<OrderingInvoiceDto>
        {
            Data = result
        };
    }
}
