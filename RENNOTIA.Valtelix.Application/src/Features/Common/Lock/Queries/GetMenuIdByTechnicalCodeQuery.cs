/*
 * Looks up menu entries for a set of technical codes, asking the remote licence service in cloud
 * mode and the lock repository otherwise. Only local rows are decoded: their menu id, menu name,
 * system name and header name go through DecodeStringDotNet in place, and the same collection is
 * then returned. Cloud data is passed back exactly as the service returns it.
 */
using MediatR;
using Microsoft.Extensions.Configuration;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Contracts.IServices;
using RENNOTIA.Valtelix.Application.DTOs.Common.Lock;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Common.Lock.Queries;

public class GetMenuIdByTechnicalCodeQuery : IRequest<BaseCommandResponse<IEnumerable<LockMenuIdDto>>>
{
    public IEnumerable<int> TechnicalCodes { get; set; }
}

internal sealed class GetMenuIdByTechnicalCodeQueryHandler(ITalrozaService talrozaService,
    IConfiguration configuration,
    IUnitOfWorkContext unitOfWorkContext) : IRequestHandler<GetMenuIdByTechnicalCodeQuery, BaseCommandResponse<IEnumerable<LockMenuIdDto>>>
{
    private ITalrozaService talrozaService = talrozaService;
    private IConfiguration configuration = configuration;
    private IUnitOfWorkContext unitOfWorkContext = unitOfWorkContext;

    public async Task<BaseCommandResponse<IEnumerable<LockMenuIdDto>>> Handle(GetMenuIdByTechnicalCodeQuery request, CancellationToken cancellationToken)
    {

        // Any casing of "true" in Configuration:IsCloud selects the remote path; the setting must
        // be present, since its Value is compared directly.
        if (configuration.GetSection("Configuration").GetSection("IsCloud").Value.Equals("true", StringComparison.CurrentCultureIgnoreCase))
        {
            var data = await talrozaService.GetMenuIdByTechnicalCodeAsync(request.TechnicalCodes);
            return new BaseCommandResponse<IEnumerable<LockMenuIdDto>>
            {
                Data = data
            };
        }
        else
        {
            // The local lookup always passes the literal "ValtelixLite" as its second argument.
            var result = await unitOfWorkContext.GetUnitOfWork().LockRepository.GetMenuIdByTechnicalCodeAsync(request.TechnicalCodes,"ValtelixLite");
            // Each item is changed in place, so the response holds the decoded strings rather than
            // the stored ones.
            foreach (var item in result)
            {
                item.MenuId = item.MenuId.DecodeStringDotNet();
                item.MenuName = item.MenuName.DecodeStringDotNet();
                item.SystemName = item.SystemName.DecodeStringDotNet();
                item.HeaderName = item.HeaderName.DecodeStringDotNet();
            }
            return new BaseCommandResponse<IEnumerable<LockMenuIdDto>>
            {
                Data = result
            };
        }
    }

}
