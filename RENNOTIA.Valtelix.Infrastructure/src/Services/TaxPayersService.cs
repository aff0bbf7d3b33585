/*
 * Forwards the tax operations to a remote web service whose base address comes from
 * ConfigModel.TaxPayersAddress. Each method packs its parameters into an anonymous object and
 * sends it through TeamTools.ExecuteWebApiAsync to a route under /api/v2/sale/taxpayers/,
 * returning the service's BaseCommandResponse as received.
 */
using Microsoft.Extensions.Options;
using RENNOTIA.Valtelix.Application.Contracts.IServices;
using RENNOTIA.Valtelix.Application.DTOs.Sale.TaxPayers;
using RENNOTIA.Valtelix.Application.Enums;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Infrastructure.Services;
internal sealed class TaxPayersService(IOptions<ConfigModel> config) : ITaxPayersService
{
    private IOptions<ConfigModel> _config = config;
    /// <summary>
    /// Built on every access from the current options value, so the base address is read again for
    /// each call.
    /// </summary>
    private string Inquiry => this._config.Value.TaxPayersAddress + "/api/v2/sale/taxpayers/inquiry";
    private string TestConnection => this._config.Value.TaxPayersAddress + "/api/v2/sale/taxpayers/testconnection";
    private string Send => this._config.Value.TaxPayersAddress + "/api/v2/sale/taxpayers/send";

    public async Task<BaseCommandResponse<List<SendInvoiceResultDto>>> SendAsync(IEnumerable<TaxHeader> invoices,
        string memoryId, string privateKey, string taxApi, string userName, string password, TaxSendType sendType)
    {
        // The anonymous object's member names come from the parameter names, so renaming a
        // parameter renames that member of the request.
        var request = new
        {
            invoices, memoryId, privateKey, taxApi, userName, password, sendType
        };

        return await TeamTools.ExecuteWebApiAsync<BaseCommandResponse<List<SendInvoiceResultDto>>>(Send,
                request)!;
    }

    public async Task<BaseCommandResponse<List<InquiryResultDto>>> InquiryAsync(IEnumerable<string> referenceNumbers,
        string memoryId, string privateKey, string taxApi, string userName, string password, TaxSendType sendType)
    {
        var request = new
        {
            referenceNumbers, memoryId, privateKey, userName, password, taxApi, sendType
        };

        return await TeamTools.ExecuteWebApiAsync<BaseCommandResponse<List<InquiryResultDto>>>(Inquiry,
                request)!;
    }

    public async Task<BaseCommandResponse<bool>> TestConnectionAsync(string memoryId, string privateKey,
        TaxSendType sendType)
    {
        // Only the memory id, key and send type go out; no API address or credentials are
        // included.
        var request = new
        {
            memoryId, privateKey, sendType
        };

        return await TeamTools.ExecuteWebApiAsync<BaseCommandResponse<bool>>(TestConnection,
                request);
    }
}
