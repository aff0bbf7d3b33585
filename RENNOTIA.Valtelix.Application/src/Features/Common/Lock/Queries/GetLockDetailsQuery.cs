/*
 * Returns the lock's detail rows sorted by Qty descending, reading from the remote licence service
 * in cloud mode and from the lock repository otherwise. Both branches follow the same pattern:
 * optionally try the cache keyed by the lock serial, fall back to the source, store the sorted
 * list in the cache and return it. Cloud results are cached for 360 minutes and local ones for 60.
 */
using MediatR;
using Microsoft.Extensions.Configuration;
using RENNOTIA.Valtelix.Application.Contracts.Caching;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Contracts.IServices;
using RENNOTIA.Valtelix.Application.DTOs.Common.Lock;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Common.Lock.Queries;

public class GetLockDetailsQuery : IRequest<BaseCommandResponse<IEnumerable<LockDetailDto>>>
{
    public string LockSerial { get; set; }
    public bool UseCacheOnly { get; set; }
}

internal sealed class GetLockDetailsQueryHandler(ITalrozaService talrozaService, IConfiguration configuration,
    IUnitOfWorkContext unitOfWorkContext, ITranslate translate, ICacheService cacheService) : IRequestHandler<GetLockDetailsQuery, BaseCommandResponse<IEnumerable<LockDetailDto>>>
{
    private ITalrozaService talrozaService = talrozaService;
    private IConfiguration configuration = configuration;
    private IUnitOfWorkContext unitOfWorkContext = unitOfWorkContext;
    private ITranslate translate = translate;
    private ICacheService cacheService = cacheService;

    public async Task<BaseCommandResponse<IEnumerable<LockDetailDto>>> Handle(GetLockDetailsQuery request, CancellationToken cancellationToken)
    {
        if (configuration.GetSection("Configuration").GetSection("IsCloud").Value.Equals("true", StringComparison.CurrentCultureIgnoreCase))
        {
            // UseCacheOnly only makes a cache read happen first; a null or empty cached list
            // counts as a miss, and the source is still queried.
            if (request.UseCacheOnly)
            {
                var cachedResult = await cacheService.GetAsync<List<LockDetailDto>>(request.LockSerial);
                if (cachedResult != null && cachedResult.Count > 0)
                {
                    return new BaseCommandResponse<IEnumerable<LockDetailDto>>
                    {
                        Data = cachedResult
                    };
                }
            }

            var lockInfo = await talrozaService.GetLockDetailsAsync(request.LockSerial);
            // The cache always receives a freshly sorted list, even when UseCacheOnly is false, so
            // a later cached read returns rows in the same Qty order.
            await cacheService.SetAsync(request.LockSerial, lockInfo.OrderByDescending(c => c.Qty).ToList(), TimeSpan.FromMinutes(360));
            return new BaseCommandResponse<IEnumerable<LockDetailDto>>
            {
                Data = lockInfo.OrderByDescending(c => c.Qty)
            };
        }

        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        if (request.UseCacheOnly)
        {
            var cachedResult = await cacheService.GetAsync<List<LockDetailDto>>(request.LockSerial);
            if (cachedResult != null && cachedResult.Count > 0)
            {
                return new BaseCommandResponse<IEnumerable<LockDetailDto>>
                {
                    Data = cachedResult
                };
            }
        }

        var details = await unitOfWork.LockRepository.GetDetailsAsync(request.LockSerial);

        // Only the local branch treats a null result as an error, throwing a translated
        // ApplicationException before anything is cached.
        if (details == null)
        { 
            throw new ApplicationException(translate.GetValue("قفل نصب نیست"));
        }
        // For example, rows with Qty 2, 5 and 3 are cached and returned in the order 5, 3, 2.
        await cacheService.SetAsync(request.LockSerial, details.OrderByDescending(c => c.Qty).ToList(), TimeSpan.FromMinutes(60));
        return new BaseCommandResponse<IEnumerable<LockDetailDto>>
        {
            Data = details.OrderByDescending(c => c.Qty)
        };

    }
}
