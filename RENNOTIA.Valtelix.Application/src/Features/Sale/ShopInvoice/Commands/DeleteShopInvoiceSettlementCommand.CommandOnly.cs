/*
 * Request to delete the settlements of one shop invoice, identified by serial and fiscal year
 * together.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Sale.ShopInvoice.Commands
{
    public class DeleteShopInvoiceSettlementCommand : IRequest<BaseCommandResponse<bool>>
    {
        public long InvoiceSerial { get; set; }
        public short FiscalYear { get; set; }
    }
}
