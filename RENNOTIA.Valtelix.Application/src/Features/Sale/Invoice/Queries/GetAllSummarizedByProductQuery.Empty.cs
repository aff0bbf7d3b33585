/*
 * Request with no parameters, asking for invoices summarized by product.
 */
namespace RENNOTIA.Valtelix.Application.Features.Sale.Invoice.Queries;


public class GetAllSummarizedByProductQuery :
  IRequest<BaseCommandResponse<ResultSet<InvoiceSummarizedByProductDto>>>
{ }
