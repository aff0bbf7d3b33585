/*
 * Forwards a cloud-error query to ITalrozaService with its error type and start date, and returns
 * the service's response unchanged, so any error flag or message the service sets reaches the
 * caller as is.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IServices;
using RENNOTIA.Valtelix.Application.DTOs.Common;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Common;

internal sealed class GetCloudErrorQueryHandler : IRequestHandler<GetCloudErrorQuery, BaseCommandResponse<IEnumerable<CloudErrorDto>>>
{
    private readonly ITalrozaService _talrozaService;

    public GetCloudErrorQueryHandler(ITalrozaService talrozaService)
    {
        _talrozaService = talrozaService;
    }

    public async Task<BaseCommandResponse<IEnumerable<CloudErrorDto>>> Handle(GetCloudErrorQuery request, CancellationToken cancellationToken)
    {
        return await _talrozaService.GetCloudErrorAsync(request.ErrorType, request.FromDate);
    }
}
