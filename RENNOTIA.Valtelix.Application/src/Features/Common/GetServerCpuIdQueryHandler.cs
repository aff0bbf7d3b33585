/*
 * Builds a lock identifier through a fixed sequence of database steps: it makes sure a database
 * user exists, reads the database configuration, switches on the trustworthy and CLR settings when
 * they are off, realigns authorization, and then asks the extended repository for the encoded
 * identifier using the encoded database time. Each step is awaited before the next one starts.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Common;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Shared.Common;

namespace RENNOTIA.Valtelix.Application.Features.Common;

internal sealed class GetServerCpuIdQueryHandler : IRequestHandler<GetServerCpuIdQuery, BaseCommandResponse<string>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetServerCpuIdQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<string>> Handle(GetServerCpuIdQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        if ((await unitOfWork.MasterRepository.GetDbUserNameAsync("ValtelixPlusExtDbApp")).IsEmpty())
        {
            await unitOfWork.MasterRepository.SetDbUserNameAsync("ValtelixPlusExtDbApp");
        }

        // A null configuration stops the handler here with ApplicationException.
        DbConfigurationDto? dbConfiguration = await unitOfWork.ExtendedRepository.GetDbConfigurationAsync() ?? throw new ApplicationException("شناسه قفل یافت نشد");

        if (dbConfiguration.IsTrustWorthyOn.Not())
        {
            await unitOfWork.ExtendedRepository.SetTrustWorthOnAsync();
        }

        await unitOfWork.ExtendedRepository.AlterAuthorizationAsync();

        if (dbConfiguration.IsClrEnabled.ToBool(false).Not())
        {
            await unitOfWork.ExtendedRepository.EnableCLRAsync();
        }

        var locktime = (await unitOfWork.MasterRepository.GetDbDateTimeAsync()).CodeStringDotNet();

        string lockId = await unitOfWork.ExtendedRepository.GetCpuIdAsync(locktime);

        if (lockId.IsEmpty())
        {
            throw new ApplicationException("شناسه قفل یافت نشد");
        }

        lockId = lockId.DecodeStringDotNet();

        // The decoded text must contain a '|' and a ':' before it: for "a:b|c" the result is
        // "b,c"; otherwise the indexing throws IndexOutOfRangeException.
        return new() { Data = lockId.Split("|")[0].Split(":")[1] + "," + lockId.Split("|")[1] };
    }
}
