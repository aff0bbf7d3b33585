/*
 * Deactivates the installed lock in non-cloud mode. It asks the remote service to release the
 * serial and clears the locally stored extended property only if that call succeeds. The cloud
 * case and a failed remote call both end in an ApplicationException with a translated message, so
 * true is the only result that comes back without an exception.
 */
using MediatR;
using Microsoft.Extensions.Configuration;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Contracts.IServices;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Common.Lock.Commands;

public class DeactiveLockCommand : IRequest<BaseCommandResponse<bool>>
{
}

internal sealed class DeactiveLockCommandHandler(ITalrozaService talrozaService,IConfiguration configuration, IUnitOfWorkContext unitOfWorkContext,ITranslate translate) : IRequestHandler<DeactiveLockCommand, BaseCommandResponse<bool>>
{
    private ITalrozaService talrozaService = talrozaService;
    private IConfiguration configuration = configuration;
    private IUnitOfWorkContext unitOfWorkContext = unitOfWorkContext;
    private ITranslate translate = translate;

    public async Task<BaseCommandResponse<bool>> Handle(DeactiveLockCommand request, CancellationToken cancellationToken)
    {
        // Cloud installations are refused before any unit of work is opened or any remote call is
        // made.
        if (configuration.GetSection("Configuration").GetSection("IsCloud").Value.Equals("true", StringComparison.CurrentCultureIgnoreCase))
        {
            throw new ApplicationException(translate.GetValue("غیر فعال کردن قفل امکان پذیر نمی باشد"));
        }
        
        var unitofWork = unitOfWorkContext.GetUnitOfWork();
        
        // The local property is cleared only after the remote call returns true, so a failure
        // leaves the stored value untouched.
        if (await talrozaService.DeactiveLockSerialAsync())
        {
            //قفل استفاده شده را پاک می کنیم
            await unitofWork.MasterRepository.ClearExtendedPropertyAsync();
            return new BaseCommandResponse<bool>
            {
                Data = true
            }; 
        }

        throw new ApplicationException(translate.GetValue("خطا در غیر فعال کردن قفل"));
    }
}
