/*
 * Reads the host name, database count and size, user count and company details through one unit of
 * work. It packs them into a DatabaseInfoServiceParamModel and passes that, with the request's
 * lock serial, to ITalrozaService.SetLockSerialLogAsync. Unlike the string built by
 * LogLockInfoCommandInfoHandler, the IP is sent empty and the version appears only inside the host
 * name.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Contracts.IServices;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Common.Lock.Commands;

/// <summary>
/// Sends the licence usage of this installation (database count and size, user count, owner, host
/// name with version, CPU id) to the licensing service, gathered as LogLockInfoCommandInfoHandler
/// gathers it; the answer is the service's.
/// </summary>
internal sealed class LogLockCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITalrozaService talrozaService) : IRequestHandler<LogLockCommand, BaseCommandResponse<bool>>
{
    /// <summary>
    /// The primary-constructor parameters are copied into fields, and Handle reads the fields.
    /// </summary>
    private IUnitOfWorkContext unitOfWorkContext = unitOfWorkContext;
    private ITalrozaService talrozaService = talrozaService;

    public async Task<BaseCommandResponse<bool>> Handle(LogLockCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        // await binds tighter than +, so the awaited host name is joined with "=Hl:" and the
        // version. Spaces are removed later, when HostName is set.
        var hostName = await unitOfWork.MasterRepository.GetHostNameAsync() + "=Hl:" + request.Version;
        var databaseCount = await unitOfWork.MasterRepository.GetDatabaseCountAsync();
        var databaseSize = await unitOfWork.MasterRepository.GetDatabaseSizeAsync(request.DatabaseName);
        var userCount = await unitOfWork.UserRepository.GetCountAsync();
        var companyInfo = await unitOfWork.CompanyInfoRepository.GetAsync(false);

        // Counts are sent as strings. With OwnerName null the ?. gives an empty part, so Name
        // becomes " - " followed by the mobile number.
        var info = new DatabaseInfoServiceParamModel
        {
            DatabaseCount = databaseCount.ToString(),
            DatabaseSize = databaseSize,
            UserCount = userCount.ToString(),
            Name = $"{companyInfo.OwnerName?.TrimEnd()} - {companyInfo.MobileNo}",
            HostName = hostName.Replace(" ", ""),
            CpuSerial = request.CpuId,
            Ip = ""
        };
        // The serial is passed as a separate argument, not inside the model, and the service's
        // bool is returned unchanged as Data.
        var logged = await talrozaService.SetLockSerialLogAsync(request.LockSerial, info);
        return new BaseCommandResponse<bool>
        {
            Data = logged
        };
    }
}
