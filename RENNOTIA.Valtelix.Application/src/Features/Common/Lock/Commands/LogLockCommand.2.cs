/*
 * Collects usage figures for the database server and the company, and joins them with the
 * request's values into one pipe-separated string that is returned as Data. Nothing is sent or
 * saved here; the handler only reads through one unit of work.
 */
using MediatR;
using Microsoft.Extensions.Configuration;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Contracts.IServices;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Extended.LockAggregate;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Common.Lock.Commands;
/// <summary>
/// Builds a pipe-separated licence usage string: serial, database count, database size, user count,
/// CPU id, host name, version, owner and mobile, and IP.
/// </summary>
public class LogLockInfoCommand : IRequest<BaseCommandResponse<string>>
{
    /// <summary>
    /// The version is written twice into the result: once inside the host field and once as its own
    /// field after "Hl:V ".
    /// </summary>
    public string Version { get; set; }
    /// <summary>
    /// Used only to pick the database whose size is reported. The database count is taken without
    /// it.
    /// </summary>
    public string DatabaseName { get; set; }
    public string LockSerial { get; set; }
    public string CpuId { get; set; }
    /// <summary>
    /// Placed last, with no '|' after it.
    /// </summary>
    public string Ip { get; set; }
}
internal sealed class LogLockInfoCommandInfoHandler : IRequestHandler<LogLockInfoCommand, BaseCommandResponse<string>>
{
    private IUnitOfWorkContext _unitOfWorkContext;
    public LogLockInfoCommandInfoHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }
    public async Task<BaseCommandResponse<string>> Handle(LogLockInfoCommand request, CancellationToken cancellationToken)
    {
        // Every repository call below goes through this one unit of work.
        IUnitOfWork unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        var hostName = await unitOfWork.MasterRepository.GetHostNameAsync();
        // For example, host "SRV 1" and version 3.2 give "SRV1=Hl:3.2" once spaces are removed
        // below.
        hostName = $"{hostName}=Hl:{request.Version}";
        // Counts arrive as ints and the size as text, and each is written as it is returned.
        int dbCount =await unitOfWork.MasterRepository.GetDatabaseCountAsync();
        string dbSize = await unitOfWork.MasterRepository.GetDatabaseSizeAsync(request.DatabaseName);
        int UserCount =await unitOfWork.UserRepository.GetCountAsync();
        // GetAsync(false) reads the company record. Its owner name and mobile number make up the
        // eighth field.
        var companyInfo = await unitOfWork.CompanyInfoRepository.GetAsync(false);
        // For example, serial S, 2 databases, size "150 MB", 7 users, CPU id C, host
        // "SRV1=Hl:3.2", owner "Owner " and mobile M give "S|2|150 MB|7|C|SRV1=Hl:3.2|Hl:V
        // 3.2|Owner - M|" followed by the IP. Only the host field loses its inner spaces; the
        // owner name loses only trailing ones.
        string key =
        $"{request.LockSerial}|" +
        $"{dbCount}|" +
        $"{dbSize}|" +
        $"{UserCount}|" +
        $"{request.CpuId}|" +
        $"{hostName.Replace(" ", "")}|" +
        $"Hl:V {request.Version}|" +
        $"{companyInfo.OwnerName.TrimEnd()} - {companyInfo.MobileNo}|" +
        $"{request.Ip}";

        return new BaseCommandResponse<string>
        {
            Data = key
        };
    }
}
