using MediatR;
using Microsoft.Extensions.Configuration;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Common.Lock.Queries;

/// <summary>
/// The serial of the lock activated on this server: ActiveLockCommand keeps "serial=cpuId" coded
/// in the extended property it names (the serial plus "_" in cloud mode, none otherwise); no
/// activated lock gives an empty serial.
/// </summary>
internal sealed class GetActiveLockSerialQueryHandler(IUnitOfWorkContext unitOfWorkContext, IConfiguration configuration) : IRequestHandler<GetActiveLockSerialQuery, BaseCommandResponse<string>>
{
    private IUnitOfWorkContext unitOfWorkContext = unitOfWorkContext;
    private IConfiguration configuration = configuration;

    public async Task<BaseCommandResponse<string>> Handle(GetActiveLockSerialQuery request, CancellationToken cancellationToken)
    {
        var isCloud = configuration.GetSection("Configuration").GetSection("IsCloud").Value.Equals("true", StringComparison.CurrentCultureIgnoreCase);
        var propertyName = isCloud ? request.LockSerial + "_" : "";
        var value = await unitOfWorkContext.GetUnitOfWork().MasterRepository.GetExtendedPropertyAsync(propertyName);
        return new BaseCommandResponse<string>
        {
            Data = value.IsEmpty() ? "" : value.DecodeStringDotNet().Split('=')[0]
        };
    }
}
