/*
 * Describes a request for the settlement rows of one shop invoice, identified by serial and fiscal
 * year. It is answered with a list of ShopInvoiceSettlementDto.
 */
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Sale.ShopInvoice;
using RENNOTIA.Valtelix.Application.Responses;
using System.Text.Json.Serialization;

namespace RENNOTIA.Valtelix.Application.Features.Sale.ShopInvoice.Queries
{
    public class GetShopInvoiceSettlementQuery : IRequest<BaseCommandResponse<IEnumerable<ShopInvoiceSettlementDto>>>
    {
        public long Serial { get; set; }
        public short FiscalYear { get; set; }
    }
}
