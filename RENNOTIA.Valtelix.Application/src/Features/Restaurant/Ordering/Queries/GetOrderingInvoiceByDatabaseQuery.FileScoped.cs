/*
 * Builds the full invoice view of an order, either from a named database or from the current one.
 * The handler picks a unit of work, fills in a missing fiscal year from the login, and loads the
 * invoice header. If a header is found, it asks the mediator for the invoice-charge products of
 * the same database. Items whose product code is in that list get IsPrimary false and are left out
 * of SumPrice, while the discount, value-added and net-price totals cover every item. Settlement
 * rows are loaded as well and given local tracking dates.
 */
namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Queries;

public class GetOrderingInvoiceByDatabaseQuery : IRequest<BaseCommandResponse<OrderingInvoiceDto>>
{
    public long Serial { get; set; }
    public short FiscalYear { get; set; }
    public string DatabaseName { get; set; }
}

internal sealed class GetOrderingInvoiceByDatabaseQueryHandler : IRequestHandler<GetOrderingInvoiceByDatabaseQuery, BaseCommandResponse<OrderingInvoiceDto>>
{
    private readonly IMediator _mediator;
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITokenHelper _tokenHelper;
    public GetOrderingInvoiceByDatabaseQueryHandler(IMediator mediator, IUnitOfWorkContext unitOfWorkContext, ITokenHelper tokenHelper)
    {
        _mediator = mediator;
        _unitOfWorkContext = unitOfWorkContext;
        _tokenHelper = tokenHelper;
    }



    public async Task<BaseCommandResponse<OrderingInvoiceDto>> Handle(GetOrderingInvoiceByDatabaseQuery request, CancellationToken cancellationToken)
    {
        // A null or empty DatabaseName uses the current unit of work; otherwise a unit of work is
        // created for the named database.
        var unitOfWork = string.IsNullOrEmpty(request.DatabaseName) ? _unitOfWorkContext.GetUnitOfWork() : _unitOfWorkContext.Create(request.DatabaseName, true);

        // With no token helper or login info, a zero FiscalYear goes to the repository as is. The
        // resolved year is written back onto the request, so the calls below all use it.
        if (request.FiscalYear == 0 && _tokenHelper != null && _tokenHelper.LoginInfo != null)
        {
            request.FiscalYear = _tokenHelper.LoginInfo.CurrentYear.ToShort();
        }

        var result = await unitOfWork.OrderingRepository.GetInvoiceAsync(request.Serial, request.FiscalYear);

        if (result != null)
        {

            // DatabaseName is passed on, so the charge products come from the same database as the
            // invoice.
            var resultFinancialDoc =
                      await _mediator.Send(new GetSefarooInvoiceChargeByDatabaseQuery
                      {
                          DatabaseName = request.DatabaseName,
                      });
            var productCodeService = new List<long>();
            if (resultFinancialDoc.Data != null && resultFinancialDoc.Data.Any())
            {
                productCodeService.AddRange(resultFinancialDoc.Data.Select(x => x.ProductCode));
            }

            result.DateLocal = result.Date.GetSystemDate();
            result.SettleItems = await unitOfWork.BaseFactorRepository.GetShopInvoiceSettlementAsync(request.Serial, request.FiscalYear);

            // This projection does not copy HasAutoOpenModifier or Units, so in this view they
            // keep their defaults.
            var itms = await unitOfWork.BaseFactorRepository.GetShopInvoiceItemAsync(request.Serial, request.FiscalYear);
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
                ValueAdded = x.ValueAdded
            });
            // Example: items priced 100 and 20, where the 20 line's product is a charge code, give
            // a SumPrice of 100, but SumNetPrice still adds the net prices of both lines.
            result.SumPrice = result.Items.Where(x => !productCodeService.Contains(x.ProductCode)).Sum(x => x.SumPrice);
            result.SumDiscount = result.Items.Sum(x => x.Discount);
            result.SumValueAdded = result.Items.Sum(x => x.ValueAdded);
            result.SumNetPrice = result.Items.Sum(x => x.NetPrice);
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
