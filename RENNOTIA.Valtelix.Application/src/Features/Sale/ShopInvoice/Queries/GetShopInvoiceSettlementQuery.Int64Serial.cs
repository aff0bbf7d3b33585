/*
 * Declares a MediatR query for the settlement rows of a shop invoice, keyed by serial and fiscal
 * year and answered with a sequence of ShopInvoiceSettlementDto.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Sale.ShopInvoice;
using RENNOTIA.Valtelix.Application.Responses;
using System;
using System.Collections.Generic;

namespace RENNOTIA.Valtelix.Application.Features.Sale.ShopInvoice.Queries
{
    public class GetShopInvoiceSettlementQuery : IRequest<BaseCommandResponse<IEnumerable<ShopInvoiceSettlementDto>>>
    {
        public Int64 Serial { get; set; }
        public Int16 FiscalYear { get; set; }
        
    }
}
