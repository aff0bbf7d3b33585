/*
 * Activates a lock by storing an encoded pairing of serial and CPU id as an extended property
 * through the master repository. The stored text is "serial=cpuId" run through CodeStringDotNet.
 * In cloud mode the prefix handed to the repository also carries the serial. The handler returns
 * true once the update has been awaited.
 */
using MediatR;
using Microsoft.Extensions.Configuration;
using RENNOTIA.Valtelix.Application.Common;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Contracts.IServices;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Extended.LockAggregate;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Common.Lock.Commands;

public class ActiveLockCommand : IRequest<BaseCommandResponse<bool>>
{
    public string LockSerial { get; set; }
    public string CpuId { get; set; }
}
internal sealed class ActiveLockCommandHandler : IRequestHandler<ActiveLockCommand, BaseCommandResponse<bool>>
{
    private IUnitOfWorkContext _unitOfWorkContext;
    private IConfiguration _configuration;
    public ActiveLockCommandHandler(
        IUnitOfWorkContext unitOfWorkContext,
        IConfiguration configuration)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _configuration = configuration;
    }
    public async Task<BaseCommandResponse<bool>> Handle(ActiveLockCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        // IsCloud is matched case-insensitively, so "True" or "TRUE" also select cloud mode.
        var isCloud=_configuration.GetSection("Configuration").GetSection("IsCloud").Value.Equals("true",
                StringComparison.CurrentCultureIgnoreCase);
        // Example: serial A1 and CPU id X9 give "A1=X9" before encoding.
        var value = $"{request.LockSerial}={request.CpuId}".CodeStringDotNet();
        // Serial A1 in cloud mode gives the prefix "A1_"; outside cloud mode the prefix is empty.
        var prefix = isCloud ? $"{request.LockSerial}_" : "";
        await unitOfWork.MasterRepository.UpdateExtendedPropertyAsync(prefix, value);
        
        return new BaseCommandResponse<bool>
        {
            Data = true
        };
    }
}
