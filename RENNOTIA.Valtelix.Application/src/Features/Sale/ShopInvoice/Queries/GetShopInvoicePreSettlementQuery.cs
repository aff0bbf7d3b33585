/*
 * Holds the serial and fiscal year that together pick one pre-invoice, sent through MediatR with a
 * decimal amount wrapped in the response.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace RENNOTIA.Valtelix.Application.Features.Sale.ShopInvoice.Queries
{
    /// <summary>
    /// Returns the summed settlement amount for one pre-invoice.
    /// </summary>
    public class GetShopInvoicePreSettlementQuery : IRequest<BaseCommandResponse<decimal>>
    {
        public Int64 PreInvoiceSerial { get; set; }
        /// <summary>
        /// Read together with the serial; neither alone identifies the pre-invoice.
        /// </summary>
        public Int16 PreInvoiceFiscalYear { get; set; }

    }
}
