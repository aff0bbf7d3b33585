/*
 * An empty class, so its instances carry no data of their own.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Sale.Invoice;

public class InvoiceSummarizedByProductDto
{
}
