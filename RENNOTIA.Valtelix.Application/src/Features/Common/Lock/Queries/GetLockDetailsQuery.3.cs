/*
 * MediatR request for a lock's detail rows by serial. UseCacheOnly defaults to true, so callers
 * that leave it unset, such as the login-limit check, send true.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Common.Lock;
using RENNOTIA.Valtelix.Application.Responses;
using System.Collections.Generic;
using System.Threading;

namespace RENNOTIA.Valtelix.Application.Features.Common.Lock.Queries;

public class GetLockDetailsQuery : IRequest<BaseCommandResponse<IEnumerable<LockDetailDto>>>
{
    public string LockSerial { get; set; }
    public bool UseCacheOnly { get; set; } = true;
}
