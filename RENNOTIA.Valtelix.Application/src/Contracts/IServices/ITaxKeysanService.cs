/*
 * Sends TaxHeader invoices with a taxApi string, username and password; it has no inquiry call.
 */
using RENNOTIA.Valtelix.Application.DTOs.Sale.TaxPayers;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Contracts.IServices;

public interface ITaxKeysanService
{
    Task<BaseCommandResponse<List<SendInvoiceResultDto>>> SendAsync(IEnumerable<TaxHeader> invoices, string taxApi, string username, string password);
}
