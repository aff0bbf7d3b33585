/*
 * Handles GetCloudRequestDetailQuery by forwarding the database name to ITalrozaService; a null
 * name is passed through unchecked, and the service's response, including any error state, is
 * returned exactly as received.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IServices;
using RENNOTIA.Valtelix.Application.DTOs.Common;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Common;

internal sealed class GetCloudRequestDetailQueryHandler : IRequestHandler<GetCloudRequestDetailQuery, BaseCommandResponse<IEnumerable<CloudRequestDetailDto>>>
{
    private readonly ITalrozaService _talrozaService;

    public GetCloudRequestDetailQueryHandler(ITalrozaService talrozaService)
    {
        _talrozaService = talrozaService;
    }

    public async Task<BaseCommandResponse<IEnumerable<CloudRequestDetailDto>>> Handle(GetCloudRequestDetailQuery request, CancellationToken cancellationToken)
    {
        return await _talrozaService.GetCloudRequestDetailAsync(request.DatabaseName);
    }
}
