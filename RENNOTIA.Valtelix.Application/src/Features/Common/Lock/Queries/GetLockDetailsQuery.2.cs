/*
 * Requests a lock serial's detail rows. UseCacheOnly lets the handler return a non-empty cached
 * list before fetching.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.Common.Lock;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Common.Lock.Queries;

public class GetLockDetailsQuery : IRequest<BaseCommandResponse<IEnumerable<LockDetailDto>>>
{
    public string LockSerial { get; set; }
    public bool UseCacheOnly { get; set; }
}
