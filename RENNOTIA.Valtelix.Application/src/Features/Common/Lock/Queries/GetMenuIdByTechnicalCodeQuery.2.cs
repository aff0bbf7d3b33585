/*
 * Looks up menu records for a set of technical codes. In cloud mode the external service answers
 * and its results are returned unchanged. Locally the LockRepository is queried, and each record's
 * MenuId, MenuName, SystemName and HeaderName are run through DecodeStringDotNet before returning.
 * Only the local path decodes.
 */
using MediatR;
using Microsoft.Extensions.Configuration;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Contracts.IServices;
using RENNOTIA.Valtelix.Application.DTOs.Common.Lock;
using RENNOTIA.Valtelix.Application.Features.Common.Lock.Commands;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Common.Lock.Queries;

public class GetMenuIdByTechnicalCodeQuery : IRequest<BaseCommandResponse<IEnumerable<LockMenuIdDto>>>
{
    public IEnumerable<int> TechnicalCodes { get; set; }
}
internal sealed class GetMenuIdByTechnicalCodeQueryHandler : IRequestHandler<GetMenuIdByTechnicalCodeQuery, BaseCommandResponse<IEnumerable<LockMenuIdDto>>>
{
    private ITalrozaService _talrozaService;
    private IConfiguration _configuration;
    private IUnitOfWorkContext _unitOfWorkContext;
    public GetMenuIdByTechnicalCodeQueryHandler(ITalrozaService talrozaService,
        IConfiguration configuration,
        IUnitOfWorkContext unitOfWorkContext)
    {
        _talrozaService = talrozaService;
        _configuration = configuration;
        _unitOfWorkContext = unitOfWorkContext;
    }
    public async Task<BaseCommandResponse<IEnumerable<LockMenuIdDto>>> Handle(GetMenuIdByTechnicalCodeQuery request,
        CancellationToken cancellationToken)
    {
        if (_configuration.GetSection("Configuration").GetSection("IsCloud").Value.Equals("true",
                StringComparison.CurrentCultureIgnoreCase))
        {
            // TechnicalCodes is forwarded as given; no filtering or deduplication happens in this
            // handler.
            var cloudDetails = await _talrozaService.GetMenuIdByTechnicalCodeAsync(request.TechnicalCodes);
            return new BaseCommandResponse<IEnumerable<LockMenuIdDto>>()
            {
                Data = cloudDetails
            };
        }
        IUnitOfWork unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        // Locally, only menus for the "ValtelixLite" product are looked up.
        var details = await unitOfWork.LockRepository.GetMenuIdByTechnicalCodeAsync(request.TechnicalCodes, "ValtelixLite");
        // The loop overwrites the four text fields on the returned objects in place. Any other
        // fields are passed through as read.
        foreach (var detail in details)
        {
            detail.MenuId = detail.MenuId.DecodeStringDotNet();
            detail.MenuName = detail.MenuName.DecodeStringDotNet();
            detail.SystemName = detail.SystemName.DecodeStringDotNet();
            detail.HeaderName = detail.HeaderName.DecodeStringDotNet();
        }
        return new BaseCommandResponse<IEnumerable<LockMenuIdDto>>()
        {
            Data = details
        };
    }
}
