/*
 * Defines the request for a paged invoice list: FilterModel supplies the filter, sort and page
 * number, and this class adds an optional fiscal year and a tax-system send status, answered with
 * a ResultSet of InvoiceDto.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.Sale.Invoice;
using RENNOTIA.Valtelix.Application.Enums.Sale.Invoice;
using RENNOTIA.Valtelix.Application.Enums.Sale.TaxPayers;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Sale.Invoice.Queries;
   
public class GetAllInvoiceQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<InvoiceDto>>>
{
    /// <summary>
    /// سال مالی جاری
    /// </summary>
    public short? FiscalYear { get; set; }
    /// <summary>
    /// وضعیت سامانه
    /// </summary>
    public SendStatus TaxPayersSendStatus { get; set; }
}
