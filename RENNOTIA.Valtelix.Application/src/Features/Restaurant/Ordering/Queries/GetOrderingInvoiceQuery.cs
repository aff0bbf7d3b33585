/*
 * Builds a full ordering invoice from the current database for a serial and fiscal year. After
 * defaulting the year from the login token, the handler reads the header from the ordering
 * repository. Only when a header exists does it get charge product codes through a MediatR query
 * and load settlements and sale lines from the base factor repository. It then tags each line as
 * primary or charge and computes the totals. The merge query sends this request once for each
 * selected order.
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
    public class GetOrderingInvoiceQuery : IRequest<BaseCommandResponse<OrderingInvoiceDto>>
    {
        public long Serial { get; set; }

        public short FiscalYear { get; set; }
    }
    internal sealed class GetOrderingInvoiceQueryHandler : IRequestHandler<GetOrderingInvoiceQuery, BaseCommandResponse<OrderingInvoiceDto>>
    {
        private readonly IMediator mediator;
        private readonly IUnitOfWorkContext unitOfWorkContext;
        private readonly ITokenHelper tokenHelper;

        public GetOrderingInvoiceQueryHandler(IMediator mediator, IUnitOfWorkContext unitOfWorkContext, ITokenHelper tokenHelper)
        {
            this.mediator = mediator;
            this.unitOfWorkContext = unitOfWorkContext;
            this.tokenHelper = tokenHelper;
        }

        public async Task<BaseCommandResponse<OrderingInvoiceDto>> Handle(GetOrderingInvoiceQuery request, CancellationToken cancellationToken)
        {
            IUnitOfWork unitOfWork = unitOfWorkContext.GetUnitOfWork();
            // Year 0 is replaced only when login info is present; otherwise the lookup runs with
            // 0. Because the request object is changed, the settlement and item reads below use
            // the same resolved year.
            if (request.FiscalYear == 0 && tokenHelper?.LoginInfo is not null)
            {
                request.FiscalYear = tokenHelper.LoginInfo.CurrentYear.ToShort();
            }
            var result = await unitOfWork.OrderingRepository.GetInvoiceAsync(request.Serial, request.FiscalYear);

            if (result != null)
            {
                // Get melroria charge products
                var charge = await mediator.Send(new GetSefarooInvoiceChargeQuery());

                // Holds the charge product codes. It stays empty when the charge query returns
                // null or no rows, so every line is then primary and counts toward SumPrice.
                List<long> productCodeService = new();
                if (charge.Data != null && charge.Data.Any())
                {
                    productCodeService.AddRange(charge.Data.Select(x => x.ProductCode));
                }


                result.DateLocal = result.Date.GetSystemDate();
                result.SettleItems = await unitOfWork.BaseFactorRepository.GetShopInvoiceSettlementAsync(request.Serial, request.FiscalYear);
                var orderingInvoiceSales = await unitOfWork.BaseFactorRepository.GetShopInvoiceItemAsync(request.Serial, request.FiscalYear);

                // Each sale row becomes an item DTO, including its auto-open modifier flag and
                // units. IsPrimary is true when its product code is not a charge product.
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
                    ValueAdded = x.ValueAdded,
                    HasAutoOpenModifier = x.HasAutoOpenModifier,
                    Units = x.Units
                });

                // Charge lines are left out of SumPrice only. Discount, value added and net price
                // are summed over every line. For example, lines with SumPrice 100 (food) and 10
                // (charge) give SumPrice 100, while both count in SumNetPrice.
                result.SumPrice = result.Items
                    .Where(x => !productCodeService.Contains(x.ProductCode))
                    .Sum(x => x.SumPrice);

                result.SumDiscount = result.Items.Sum(x => x.Discount);
                result.SumValueAdded = result.Items.Sum(x => x.ValueAdded);
                result.SumNetPrice = result.Items.Sum(x => x.NetPrice);

                // Convert dates to local format
                foreach (var item in result.SettleItems)
                {
                    // A settlement with no tracking date keeps a null local date.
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
