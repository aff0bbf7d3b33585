/*
 * Collects installation statistics and returns them as one pipe-separated string, storing nothing.
 * Host name, database count and size, user count and company info are read through one unit of
 * work, each call awaited in turn, and are then joined with the request fields.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Common.Lock.Commands;

public class LogLockInfoCommand : IRequest<BaseCommandResponse<string>>
{
    public string Version { get; set; }
    public string DatabaseName { get; set; }
    public string LockSerial { get; set; }
    public string CpuId { get; set; }
    public string? Ip { get; set; }
}

internal sealed class LogLockInfoCommandInfoHandler(IUnitOfWorkContext unitOfWorkContext) : IRequestHandler<LogLockInfoCommand, BaseCommandResponse<string>>
{
    private IUnitOfWorkContext unitOfWorkContext = unitOfWorkContext;

    public async Task<BaseCommandResponse<string>> Handle(LogLockInfoCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        var hostName = await unitOfWork.MasterRepository.GetHostNameAsync();
        // The version is appended to the host name, so host "SRV 1" with version "2.0" gives "SRV
        // 1=Hl:2.0", which becomes "SRV1=Hl:2.0" once spaces are removed below.
        hostName += "=Hl:" + request.Version;


        
        var databaseCount = await unitOfWork.MasterRepository.GetDatabaseCountAsync();
        var databaseSize = await unitOfWork.MasterRepository.GetDatabaseSizeAsync(request.DatabaseName);
        
        var userCount = await unitOfWork.UserRepository.GetCountAsync();
        var companyInfo = await unitOfWork.CompanyInfoRepository.GetAsync();


        // Field order is serial, database count, size, user count, CPU id, host, version, owner
        // with mobile, then Ip; a null Ip leaves the last field empty.
        var content =
            $"{request.LockSerial}|{databaseCount}|{databaseSize}|{userCount}|{request.CpuId}|{hostName.Replace(" ", "")}|Hl:V {request.Version}|{companyInfo.OwnerName.TrimEnd()} - {companyInfo.MobileNo}|{request.Ip}";
        return new BaseCommandResponse<string>
        {
            Data = content
        };
    }
}
