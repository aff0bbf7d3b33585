/*
 * Resolves GetCloudRequestQuery by passing its start date to ITalrozaService and returning the
 * service response unchanged; FromDate is a non-nullable DateTime, so an unset value reaches the
 * service as DateTime.MinValue.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IServices;
using RENNOTIA.Valtelix.Application.DTOs.Common;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Common;

internal sealed class GetCloudRequestQueryHandler : IRequestHandler<GetCloudRequestQuery, BaseCommandResponse<IEnumerable<CloudRequestDto>>>
{
    private readonly ITalrozaService _talrozaService;

    public GetCloudRequestQueryHandler(ITalrozaService talrozaService)
    {
        _talrozaService = talrozaService;
    }

    public async Task<BaseCommandResponse<IEnumerable<CloudRequestDto>>> Handle(GetCloudRequestQuery request, CancellationToken cancellationToken)
    {
        return await _talrozaService.GetCloudRequestAsync(request.FromDate);
    }
}
