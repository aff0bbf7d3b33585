/*
 * Returns a lock serial's detail rows ordered by Qty from highest to lowest. The rows come from
 * the external service in cloud mode and from the local LockRepository otherwise. Both paths share
 * one cache entry keyed by the raw serial. With UseCacheOnly set, a non-empty cached list is
 * returned as is. Every other case fetches fresh data and overwrites that cache entry for 60
 * minutes. Despite its name, UseCacheOnly still falls back to a fetch on a miss, while false
 * always fetches and refreshes.
 */
using MediatR;
using Microsoft.Extensions.Configuration;
using RENNOTIA.Valtelix.Application.Contracts.Caching;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Contracts.IServices;
using RENNOTIA.Valtelix.Application.DTOs.Common.Lock;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Common.Lock.Queries;

internal sealed class GetLockDetailsQueryHandler : IRequestHandler<GetLockDetailsQuery,
    BaseCommandResponse<IEnumerable<LockDetailDto>>>
{
    private ITalrozaService _talrozaService;
    private IConfiguration _configuration;
    private IUnitOfWorkContext _unitOfWorkContext;
    private ITranslate _translate;
    private ICacheService _cacheService;
    public GetLockDetailsQueryHandler(ITalrozaService talrozaService,
        IConfiguration configuration,
        IUnitOfWorkContext unitOfWorkContext,
        ITranslate translate, ICacheService cacheService)
    {
        _talrozaService = talrozaService;
        _configuration = configuration;
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
        _cacheService = cacheService;
    }
    public async Task<BaseCommandResponse<IEnumerable<LockDetailDto>>> Handle(GetLockDetailsQuery request,
        CancellationToken cancellationToken)
    {
        if (_configuration.GetSection("Configuration").GetSection("IsCloud").Value.Equals("true",
                StringComparison.CurrentCultureIgnoreCase))
        {
            if (request.UseCacheOnly)
            {
                var cacheDetails = await _cacheService.GetAsync<List<LockDetailDto>>(request.LockSerial);
                // An empty cached list counts as a miss, so a serial whose detail list is empty is
                // fetched again on every call.
                if (cacheDetails != null && cacheDetails.Count > 0)
                {
                    return new BaseCommandResponse<IEnumerable<LockDetailDto>>()
                    {
                        Data = cacheDetails
                    };
                }
            }
            var cloudDetails = await _talrozaService.GetLockDetailsAsync(request.LockSerial);
            // The cache holds a materialised sorted list, while the returned Data is a separate
            // lazy ordering re-sorted when enumerated. Example: Qty values 2, 9, 5 are cached and
            // returned as 9, 5, 2.
            await _cacheService.SetAsync(request.LockSerial, cloudDetails.OrderByDescending(c => c.Qty).ToList(), TimeSpan.FromMinutes(60));
            return new BaseCommandResponse<IEnumerable<LockDetailDto>>()
            {
                Data = cloudDetails.OrderByDescending(c => c.Qty)
            };
        }
        IUnitOfWork unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        if (request.UseCacheOnly)
        {
            var cacheDetails = await _cacheService.GetAsync<List<LockDetailDto>>(request.LockSerial);
            if (cacheDetails != null && cacheDetails.Count > 0)
            {
                return new BaseCommandResponse<IEnumerable<LockDetailDto>>()
                {
                    Data = cacheDetails
                };
            }
        }
        var details = await unitOfWork.LockRepository.GetDetailsAsync(request.LockSerial);
        // Only null is treated as an uninstalled lock and throws a translated exception. An empty
        // list is cached and returned like any other result.
        if (details == null)
        {
            throw new ApplicationException(_translate.GetValue("قفل نصب نیست"));
        }
        await _cacheService.SetAsync(request.LockSerial, details.OrderByDescending(c => c.Qty).ToList(), TimeSpan.FromMinutes(60));
        return new BaseCommandResponse<IEnumerable<LockDetailDto>>()
        {
            Data = details.OrderByDescending(c => c.Qty)
        };
    }
}
