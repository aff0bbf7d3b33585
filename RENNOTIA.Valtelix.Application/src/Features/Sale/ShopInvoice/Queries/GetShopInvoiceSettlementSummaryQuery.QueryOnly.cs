/*
 * Filters for a shop invoice settlement summary. Every filter is nullable, and the handler turns a
 * null SaleSystem into ShopSystemType.None.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.Sale.ShopInvoice;
using RENNOTIA.Valtelix.Application.Enums.Sale;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Sale.ShopInvoice.Queries
{
    public class GetShopInvoiceSettlementSummaryQuery : IRequest<BaseCommandResponse<ShopInvoiceSettlementSummaryDto>>
    {
        public bool? HasAccDocument { get; set; }
        public DateTime? FromDate { get; set; }
        public DateTime? ToDate { get; set; }
        public int? IssuerUserCode { get; set; }
        public ShopSystemType? SaleSystem { get; set; }
    }
}
