/*
 * Request carrying an order and an optional document type code, answered with Unit.
 */
namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Queries;

using Models;

public class GetCalculateInvoiceChargesQuery : IRequest<Unit>
{
 public Order OrderData { get; set; }
 public long? DocumentTypeCode { get; set; }
}
