/*
 * Handles GetWebRequestQuery by forwarding FromDate to ITalrozaService's GetWebRequestAsync and
 * returning the awaited response unchanged, so data, error flags and messages all come from the
 * service.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IServices;
using RENNOTIA.Valtelix.Application.DTOs.Common;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Common;

internal sealed class GetWebRequestQueryHandler : IRequestHandler<GetWebRequestQuery, BaseCommandResponse<IEnumerable<WebRequestDto>>>
{
    private readonly ITalrozaService _talrozaService;

    public GetWebRequestQueryHandler(ITalrozaService talrozaService)
    {
        _talrozaService = talrozaService;
    }

    public async Task<BaseCommandResponse<IEnumerable<WebRequestDto>>> Handle(GetWebRequestQuery request, CancellationToken cancellationToken)
    {
        return await _talrozaService.GetWebRequestAsync(request.FromDate);
    }
}
