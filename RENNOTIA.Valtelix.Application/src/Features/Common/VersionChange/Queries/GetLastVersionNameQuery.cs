/*
 * Returns the last version name for the requested module and picks its source from configuration.
 * In cloud or demo mode it asks the Talroza service. Otherwise it reads the repository of the
 * current unit of work. Either way, the value is wrapped in a command response with no further
 * checks.
 */
using MediatR;
using Microsoft.Extensions.Configuration;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Contracts.IServices;
using RENNOTIA.Valtelix.Application.Enums;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Common.VersionChange.Queries;

public class GetLastVersionNameQuery :
    IRequest<BaseCommandResponse<string>>
{
    public ValtelixModule Module { get; set; }
}

internal sealed class GetLastVersionNameQueryHandler(
    IUnitOfWorkContext unitOfWorkContext,
    IConfiguration configuration,
    ITalrozaService talrozaService
) : IRequestHandler<GetLastVersionNameQuery, BaseCommandResponse<string>>
{
    readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;
    readonly IConfiguration _configuration = configuration;
    readonly ITalrozaService _talrozaService = talrozaService;

    public async Task<BaseCommandResponse<string>> Handle(GetLastVersionNameQuery request, CancellationToken cancellationToken)
    {
        // Both keys, Configuration:IsCloud and Configuration:IsDemo, must exist. If one is
        // missing, Value is null, the ! does not stop that at run time, and Equals throws a
        // NullReferenceException. Only "true" in any casing counts as set, so "1" or "yes" reads
        // as false.
        var isCloud = _configuration.GetSection("Configuration").GetSection("IsCloud").Value!.Equals("true", StringComparison.CurrentCultureIgnoreCase);
        var isDemo = _configuration.GetSection("Configuration").GetSection("IsDemo").Value!.Equals("true", StringComparison.CurrentCultureIgnoreCase);

        var version = "";
        // Either flag alone is enough. For example, IsCloud false with IsDemo true still goes to
        // the service.
        if (isCloud || isDemo)
        {
            // Only Data is taken from the service response. Any message in that response is
            // dropped. The service names the module by GheyasModule, at the same numbers.
            version = (await _talrozaService.GetLastVersionNameAsync((GheyasModule)request.Module)).Data;
        }
        else
        {
            // This path passes the module enum unchanged, with no cast.
            version = await _unitOfWorkContext.GetUnitOfWork().ExtendedRepository.GetLastVersionNameAsync(request.Module);
        }

        // Whatever the chosen source returned, null included, is passed through unchanged.
        return new BaseCommandResponse<string>
        {
            Data = version
        };
    }
}
