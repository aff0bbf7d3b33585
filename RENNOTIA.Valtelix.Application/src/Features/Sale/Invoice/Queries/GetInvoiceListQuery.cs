using System.Text.Json.Serialization;
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.Sale.Invoice;
using RENNOTIA.Valtelix.Application.Enums.Sale.TaxPayers;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Sale.Invoice.Queries;

/// <summary>
/// Lists detailed invoices filtered by the tax system send and error status.
/// </summary>
public class GetInvoiceListQuery : FilterModel, IRequest<BaseCommandResponse<IEnumerable<InvoiceDetailedDto>>>
{
    /// <summary>
    /// وضعیت ارسال سامانه
    /// </summary>
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public SendStatus TaxPayersSendStatus { get; set; }

    /// <summary>
    /// وضعیت خطای سامانه
    /// </summary>
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public ErrorStatus TaxPayersErrorStatus { get; set; }
    
    /// <summary>
    /// فیلدهای مورد نظر برای برگشت
    /// </summary>
    public string Fields { get; set; }
}
