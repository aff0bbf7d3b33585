/*
 * Sends invoices, inquires by reference numbers and tests the connection. Send and inquiry take
 * the memory id and private key as well as the taxApi, username and password. Each call also takes
 * a TaxSendType, whose values Direct, Keysan and Taxa match the names of the three single-route
 * tax interfaces.
 */
using RENNOTIA.Valtelix.Application.DTOs.Sale.TaxPayers;
using RENNOTIA.Valtelix.Application.Enums;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Contracts.IServices;

public interface ITaxPayersService
{
    Task<BaseCommandResponse<List<SendInvoiceResultDto>>> SendAsync(IEnumerable<TaxHeader> invoices, string memoryId, string privateKey, string taxApi, string userName, string password, TaxSendType sendType);
    Task<BaseCommandResponse<List<InquiryResultDto>>> InquiryAsync(IEnumerable<string> referenceNumbers, string memoryId, string privateKey, string taxApi, string username, string password, TaxSendType sendType);
    Task<BaseCommandResponse<bool>> TestConnectionAsync(string memoryId, string privateKey, TaxSendType sendType);
}
