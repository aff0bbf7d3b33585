/*
 * Sends invoices with a tax memory id, taxApi, username and password. Inquiry also needs a private
 * key, and it takes a List where sending takes any IEnumerable.
 */
using RENNOTIA.Valtelix.Application.DTOs.Sale.TaxPayers;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Contracts.IServices;

public interface ITaxTaxaService
{
    Task<BaseCommandResponse<List<SendInvoiceResultDto>>> SendAsync(IEnumerable<TaxHeader> invoices, string taxMemoryId, string taxApi, string username, string password);
    Task<BaseCommandResponse<List<InquiryResultDto>>> InquiryAsync(List<string> referenceNumbers, string memoryId, string privateKey, string taxApi, string username, string password);
}
