/*
 * Builds a full ordering invoice, read either from a named database or from the current one. The
 * handler picks a unit of work, defaults the fiscal year from the login token and reads the
 * invoice header. If a header exists, it fetches the charge products through a MediatR query for
 * the same database name and loads settlements and sale lines from the base factor repository. It
 * then marks each line as primary or charge and totals the lines. When no invoice matches, Data is
 * null.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.KeyValue;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Ordering;
using RENNOTIA.Valtelix.Application.DTOs.Sale.ShopInvoice;
using RENNOTIA.Valtelix.Application.Features.General.KeyValue.Queries;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Queries
{
    public class GetOrderingInvoiceByDatabaseQuery : IRequest<BaseCommandResponse<OrderingInvoiceDto>>
    {
        public long Serial { get; set; }

        public short FiscalYear { get; set; }

        /// <summary>
        /// When this is null or empty, the handler uses the ambient unit of work; otherwise it
        /// creates one for the named database.
        /// </summary>
        public string DatabaseName { get; set; }
    }

    internal sealed class GetOrderingInvoiceByDatabaseQueryHandler : IRequestHandler<GetOrderingInvoiceByDatabaseQuery, BaseCommandResponse<OrderingInvoiceDto>>
    {
        private readonly IMediator mediator;
        private readonly IUnitOfWorkContext unitOfWorkContext;
        private readonly ITokenHelper tokenHelper;

        public GetOrderingInvoiceByDatabaseQueryHandler(IMediator mediator, IUnitOfWorkContext unitOfWorkContext, ITokenHelper tokenHelper)
        {
            this.mediator = mediator;
            this.unitOfWorkContext = unitOfWorkContext;
            this.tokenHelper = tokenHelper;
        }

        public async Task<BaseCommandResponse<OrderingInvoiceDto>> Handle(GetOrderingInvoiceByDatabaseQuery request, CancellationToken cancellationToken)
        {
            var unitOfWork = string.IsNullOrEmpty(request.DatabaseName) ? unitOfWorkContext.GetUnitOfWork() : unitOfWorkContext.Create(request.DatabaseName, true);
            // Year 0 is filled from the login token only when login info exists; without it, the
            // query runs with year 0. The request itself is changed, so every later repository
            // call uses the updated year.
            if (request.FiscalYear == 0 && tokenHelper?.LoginInfo is not null)
            {
                request.FiscalYear = tokenHelper.LoginInfo.CurrentYear.ToShort();
            }
            var result = await unitOfWork.OrderingRepository.GetInvoiceAsync(request.Serial, request.FiscalYear);

            if (result != null)
            {
                // Get melroria charge products
                var charge = await mediator.Send(new GetSefarooInvoiceChargeByDatabaseQuery { DatabaseName = request.DatabaseName });

                // Holds the product codes of charge lines. It stays empty when the charge query
                // returns null or no rows, and then every item counts as primary.
                List<long> productCodeService = new();
                if (charge.Data != null && charge.Data.Any())
                {
                    productCodeService.AddRange(charge.Data.Select(x => x.ProductCode));
                }

                result.DateLocal = result.Date.GetSystemDate();
                result.SettleItems = await unitOfWork.BaseFactorRepository.GetShopInvoiceSettlementAsync(request.Serial, request.FiscalYear);
                var orderingInvoiceSales = await unitOfWork.BaseFactorRepository.GetShopInvoiceItemAsync(request.Serial, request.FiscalYear);

                // Each sale row is copied into an item DTO. IsPrimary is true when the row's
                // product code is not among the charge products.
                result.Items = orderingInvoiceSales.Select(x => new OrderingInvoiceItemDto
                {
                    Code = x.Code,
                    Discount = x.Discount,
                    IsPrimary = productCodeService.Contains(x.ProductCode).Not(),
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

                // Only this total leaves out charge lines; discount, value added and net price
                // below are summed over all lines. For example, a food line with SumPrice 100 and
                // a charge line with SumPrice 10 give SumPrice 100, while the NetPrice total
                // includes both lines.
                result.SumPrice = result.Items
                    .Where(x => !productCodeService.Contains(x.ProductCode))
                    .Sum(x => x.SumPrice);

                result.SumDiscount = result.Items.Sum(x => x.Discount);
                result.SumValueAdded = result.Items.Sum(x => x.ValueAdded);
                result.SumNetPrice = result.Items.Sum(x => x.NetPrice);

                // Convert dates to local format
                foreach (var item in result.SettleItems)
                {
                    // Settlements without a tracking date keep a null local date.
                    item.TrackingDateLocal = item.TrackingDate?.GetSystemDate();
                }
            }

            return new BaseCommandResponse<OrderingInvoiceDto>
            {
                Data = result,
            };
        }
    }
}
