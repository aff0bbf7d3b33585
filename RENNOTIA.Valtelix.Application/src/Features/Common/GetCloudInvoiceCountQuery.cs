/*
 * Defines the invoice-count query and its handler; the handler passes the optional local start
 * date string to ITalrozaService and returns that response untouched.
 */
using RENNOTIA.Valtelix.Application.Contracts.IServices;
using RENNOTIA.Valtelix.Application.DTOs.Common;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.Common;

public class GetCloudInvoiceCountQuery : IRequest<BaseCommandResponse<IEnumerable<CloudInvoiceCountDto>>>
{
    /// <summary>
    /// Kept as a string and forwarded without parsing, so its format and any null value are left to
    /// the service.
    /// </summary>
    public string? FromDateLocal { get; set; }
}

internal sealed class GetCloudInvoiceCountQueryHandler : IRequestHandler<GetCloudInvoiceCountQuery, BaseCommandResponse<IEnumerable<CloudInvoiceCountDto>>>
{
    private readonly ITalrozaService _talrozaService;

    public GetCloudInvoiceCountQueryHandler(ITalrozaService talrozaService)
    {
        _talrozaService = talrozaService;
    }

    public async Task<BaseCommandResponse<IEnumerable<CloudInvoiceCountDto>>> Handle(GetCloudInvoiceCountQuery request, CancellationToken cancellationToken)
    {
        return await _talrozaService.GetCloudInvoiceCountAsync(request.FromDateLocal);
    }
}
