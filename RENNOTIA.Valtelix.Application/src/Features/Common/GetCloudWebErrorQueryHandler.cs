/*
 * Handles GetCloudWebErrorQuery with no logic of its own: the start date goes straight to
 * ITalrozaService, and the awaited response, error flags and data alike, is returned as is to the
 * mediator pipeline.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IServices;
using RENNOTIA.Valtelix.Application.DTOs.Common;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Common;

internal sealed class GetCloudWebErrorQueryHandler : IRequestHandler<GetCloudWebErrorQuery, BaseCommandResponse<IEnumerable<CloudWebErrorDto>>>
{
    private readonly ITalrozaService _talrozaService;

    public GetCloudWebErrorQueryHandler(ITalrozaService talrozaService)
    {
        _talrozaService = talrozaService;
    }

    public async Task<BaseCommandResponse<IEnumerable<CloudWebErrorDto>>> Handle(GetCloudWebErrorQuery request, CancellationToken cancellationToken)
    {
        return await _talrozaService.GetCloudWebErrorAsync(request.FromDate);
    }
}
