/*
 * Declares a MediatR request carrying version, database name, lock serial and CPU id, answered
 * with a bool response.
 */
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.Common.Lock.Commands;

public class LogLockCommand : IRequest<Responses.BaseCommandResponse<bool>>
{
    public string Version { get; set; }
    public string DatabaseName { get; set; }
    public string LockSerial { get; set; }
    public string CpuId { get; set; }
}
