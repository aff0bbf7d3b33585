/*
 * Returns version change entries from one of two sources chosen by configuration: in cloud or demo
 * mode they come from ITalrozaService; otherwise they come from the extended repository, filtered
 * by the request's subsystem. Either way, only Data is set on the response.
 */
using Microsoft.Extensions.Configuration;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Contracts.IServices;
using RENNOTIA.Valtelix.Application.DTOs.Extended;
using RENNOTIA.Valtelix.Application.Extensions;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.Common.VersionChange.Queries;

internal sealed class GetAllVersionChangeQueryHandler : IRequestHandler<GetAllVersionChangeQuery, BaseCommandResponse<ResultSet<VersionChangeDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly IConfiguration _configuration;
    private readonly ITalrozaService _talrozaService;

    public GetAllVersionChangeQueryHandler(IUnitOfWorkContext unitOfWorkContext, IConfiguration configuration, ITalrozaService talrozaService)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _configuration = configuration;
        _talrozaService = talrozaService;
    }

    public async Task<BaseCommandResponse<ResultSet<VersionChangeDto>>> Handle(GetAllVersionChangeQuery request,
        CancellationToken cancellationToken)
    {
        // Only "true", in any letter case, turns a flag on; a missing key leaves Value null, so
        // Equals throws NullReferenceException.
        bool cloud = _configuration.GetSection("Configuration").GetSection("IsCloud").Value.Equals("true", StringComparison.CurrentCultureIgnoreCase);
        bool demo = _configuration.GetSection("Configuration").GetSection("IsDemo").Value.Equals("true", StringComparison.CurrentCultureIgnoreCase);

        ResultSet<VersionChangeDto> result = new();
        if (cloud || demo)
        {
            // Only the service's Data is copied into Result, so its error state and message are
            // dropped, and null Data makes ToList throw.
            result.Result = (await _talrozaService.GetAllVersionChangeAsync()).Data.ToList();
        }
        else
        {
            result = await _unitOfWorkContext.GetUnitOfWork()
                .ExtendedRepository.GetAllVersionChangeAsync(request.SubSystem);
        }

        return new() { Data = result };
    }
}
