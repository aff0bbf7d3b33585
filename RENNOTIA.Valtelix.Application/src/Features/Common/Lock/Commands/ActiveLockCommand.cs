/*
 * Records an activated lock for this installation by writing an encoded value through the master
 * repository's extended property. The handler encodes the text "serial=cpuId" with
 * CodeStringDotNet, stores it under a property name that depends on the IsCloud setting, and
 * always reports true.
 */
using MediatR;
using Microsoft.Extensions.Configuration;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Common.Lock.Commands;

public class ActiveLockCommand : IRequest<BaseCommandResponse<bool>>
{
    public string LockSerial { get; set; }
    public string CpuId { get; set; }
}

internal sealed class ActiveLockCommandHandler(IUnitOfWorkContext unitOfWorkContext, IConfiguration configuration) : IRequestHandler<ActiveLockCommand, BaseCommandResponse<bool>>
{
    private IUnitOfWorkContext unitOfWorkContext = unitOfWorkContext;
    private IConfiguration configuration = configuration;

    public async Task<BaseCommandResponse<bool>> Handle(ActiveLockCommand request, CancellationToken cancellationToken)
    {

        var unitOfWork = unitOfWorkContext.GetUnitOfWork();
        // The Configuration:IsCloud value must be present, because its Value is compared directly;
        // any casing of "true" selects cloud mode.
        var isCloud = configuration.GetSection("Configuration").GetSection("IsCloud").Value.Equals("true", StringComparison.CurrentCultureIgnoreCase);
        var cipherText = (request.LockSerial + "=" + request.CpuId).CodeStringDotNet();
        // Cloud mode keys the property by serial, so serial A1 gives "A1_"; otherwise the empty
        // name is used.
        var propertyName = isCloud ? request.LockSerial + "_" : "";
        await unitOfWork.MasterRepository.UpdateExtendedPropertyAsync(propertyName, cipherText);

        return new BaseCommandResponse<bool>
        {
            Data = true,
        };
    }
}
