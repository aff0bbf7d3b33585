/*
 * MediatR request for a string result wrapped in a BaseCommandResponse, keyed by a lock serial.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using System.Threading;

namespace RENNOTIA.Valtelix.Application.Features.Common.Lock.Queries;

public class GetActiveLockSerialQuery : IRequest<BaseCommandResponse<string>>
{
    public string LockSerial { get; set; }
}
