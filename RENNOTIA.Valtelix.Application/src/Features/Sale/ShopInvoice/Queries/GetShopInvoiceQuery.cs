/*
 * Loads one shop invoice with its settlement rows and prepares values for display. If the request
 * leaves FiscalYear at 0, the handler fills it from the login info and then reads the invoice.
 * Only when the invoice exists does it load settlements with the same serial and year, convert the
 * invoice and tracking dates through GetSystemDate, and compute each item's MainPrice.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Sale.ShopInvoice;
using RENNOTIA.Valtelix.Application.Responses;
using System;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.Sale.ShopInvoice.Queries
{
    public class GetShopInvoiceQuery : IRequest<BaseCommandResponse<ShopInvoiceDto>>
    {
        public long Serial { get; set; }
        public short FiscalYear { get; set; }
    }

    internal sealed class GetShopInvoiceQueryHandler : IRequestHandler<GetShopInvoiceQuery, BaseCommandResponse<ShopInvoiceDto>>
    {
        private IUnitOfWorkContext _unitOfWorkContext;
        private ITokenHelper _tokenHelper;

        public GetShopInvoiceQueryHandler(IUnitOfWorkContext unitOfWorkContext, ITokenHelper tokenHelper)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _tokenHelper = tokenHelper;
        }

        public async Task<BaseCommandResponse<ShopInvoiceDto>> Handle(GetShopInvoiceQuery request, CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

            // Zero means no year was sent. The year is written back into the request so both
            // repository calls below use the same value.
            if (request.FiscalYear == 0)
            {
                request.FiscalYear = _tokenHelper.LoginInfo.CurrentYear.ToShort();
            }

            var result = await unitOfWork.BaseFactorRepository
                .GetShopInvoiceAsync(request.Serial, request.FiscalYear);

            if (result != null)
            {
                result.DateLocal = result.Date.GetSystemDate();

                result.SettleItems = await unitOfWork.BaseFactorRepository
                    .GetShopInvoiceSettlementAsync(request.Serial, request.FiscalYear);

                foreach (var item in result.SettleItems)
                {
                    // TrackingDate is nullable, and the null-conditional call leaves
                    // TrackingDateLocal null when there is no tracking date.
                    item.TrackingDateLocal = item.TrackingDate?.GetSystemDate();
                }

                foreach (var item in result.Items)
                {
                    if (item.ProductTaxInPrice)
                    {
                        // Tax and toll are applied as percentages of SumPrice. For example,
                        // SumPrice 1000 with tax 9 and toll 0 gives 1000 / 100 * 9 = 90.
                        var taxValue = ((item.SumPrice / 100) * (item.ProductTax + item.ProductToll));
                        // MainPrice is the per-unit price with tax included. Continuing the
                        // example with Qty 2: (90 + 1000) / 2 = 545, rounded using the item's
                        // CurrencyDecimalCount.
                        item.MainPrice = Math.Round((taxValue + item.SumPrice).ToDecimal() / item.Qty, item.CurrencyDecimalCount.ToInt(-1));
                    }
                    else
                    {
                        // When tax is not included in the price, the stored unit Price is used as
                        // is.
                        item.MainPrice = item.Price;
                    }
                }
            }

            return new BaseCommandResponse<ShopInvoiceDto>
            {
                Data = result
            };
        }
    }
}
