/*
 * Sends TaxHeader invoices and inquires by reference numbers. Both calls pass a memory id, private
 * key and taxApi string. Economic code lookup and the connection test pass only the memory id and
 * key. Every result is wrapped in BaseCommandResponse.
 */
using RENNOTIA.Valtelix.Application.DTOs.Sale.TaxPayers;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Contracts.IServices;

public interface ITaxDirectService
{
    Task<BaseCommandResponse<List<SendInvoiceResultDto>>> SendAsync(List<TaxHeader> invoices, string memoryId, string privateKey, string taxApi);
    Task<BaseCommandResponse<List<InquiryResultDto>>> InquiryAsync(List<string> referenceNumbers, string memoryId, string privateKey, string taxApi);
    Task<BaseCommandResponse<EconomicCodeInfoResultDto>> GetEconomicCodeInformationAsync(string economicCode, string memoryId, string privateKey);
    Task<BaseCommandResponse<bool>> TestConnectionAsync(string memoryId, string privateKey);
}
