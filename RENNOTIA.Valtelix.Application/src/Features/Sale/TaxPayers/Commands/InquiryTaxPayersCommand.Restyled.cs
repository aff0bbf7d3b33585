/*
 * Asks a tax service for the status of earlier submissions by their reference numbers. The handler
 * picks the service by SendType: Direct calls the direct service with the memory id, private key
 * and API address, and Taxa calls the Taxa service with those plus user name and password. Any
 * other send type matches neither branch and returns a fresh, empty response.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;
using System.Threading;
using System.Threading.Tasks;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IServices;
using RENNOTIA.Valtelix.Application.DTOs.Sale.TaxPayers;
using RENNOTIA.Valtelix.Application.Enums;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Sale.TaxPayers.Commands;

public class InquiryTaxPayersCommand : IRequest<BaseCommandResponse<List<InquiryResultDto>>>
{
    public List<string> ReferenceNumbers { get; set; }
    public string MemoryId { get; set; }
    public string PrivateKey { get; set; }
    public string TaxApi { get; set; }
    public string UserName { get; set; }
    public string Password { get; set; }
    /// <summary>
    /// SendType binds from its enum member name in JSON, not its number.
    /// </summary>
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public TaxSendType SendType { get; set; }
}

public sealed class InquiryTaxPayersCommandHandler : IRequestHandler<InquiryTaxPayersCommand, BaseCommandResponse<List<InquiryResultDto>>>
{
    private readonly ITaxDirectService _taxService;
    private readonly ITaxTaxaService _taxTaxaService;

    public InquiryTaxPayersCommandHandler(ITaxDirectService taxService, ITaxTaxaService taxTaxaService)
    {
        _taxService = taxService;
        _taxTaxaService = taxTaxaService;
    }

    public async Task<BaseCommandResponse<List<InquiryResultDto>>> Handle(InquiryTaxPayersCommand request, CancellationToken cancellationToken)
    {
        var result = new BaseCommandResponse<List<InquiryResultDto>>();

        // A matched branch replaces the default response object entirely, so nothing set on the
        // default survives.
        if (request.SendType == TaxSendType.Direct)
            result = await _taxService.InquiryAsync(request.ReferenceNumbers, request.MemoryId, request.PrivateKey, request.TaxApi);
        else
        if (request.SendType == TaxSendType.Taxa)
            result = await _taxTaxaService.InquiryAsync(request.ReferenceNumbers, request.MemoryId, request.PrivateKey, request.TaxApi, request.UserName, request.Password);

        return result;
    }
}
