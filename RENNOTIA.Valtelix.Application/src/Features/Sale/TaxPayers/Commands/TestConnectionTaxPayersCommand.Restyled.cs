/*
 * Tests the connection to the tax endpoint, only for the Direct send type, by calling the direct
 * service with the memory id and private key.
 */
using System.Text.Json.Serialization;
using System.Threading;
using System.Threading.Tasks;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IServices;
using RENNOTIA.Valtelix.Application.Enums;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Sale.TaxPayers.Commands;

public class TestConnectionTaxPayersCommand : IRequest<BaseCommandResponse<bool>>
{
    public string MemoryId { get; set; }
    public string PrivateKey { get; set; }
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public TaxSendType SendType { get; set; }
}

internal sealed class TestConnectionTaxPayersCommandHandler : IRequestHandler<TestConnectionTaxPayersCommand, BaseCommandResponse<bool>>
{
    private readonly ITaxDirectService _taxDirectService;

    public TestConnectionTaxPayersCommandHandler(ITaxDirectService taxDirectService)
    {
        _taxDirectService = taxDirectService;
    }

    public async Task<BaseCommandResponse<bool>> Handle(TestConnectionTaxPayersCommand request, CancellationToken cancellationToken)
    {
        var result = new BaseCommandResponse<bool>();

        // For any other send type the new response is returned untouched, and its Data is false,
        // the default for bool.
        if (request.SendType == TaxSendType.Direct)
            result = await _taxDirectService.TestConnectionAsync(request.MemoryId, request.PrivateKey);

        return result;
    }
}
