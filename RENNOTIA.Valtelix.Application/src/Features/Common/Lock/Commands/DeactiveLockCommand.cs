/*
 * Deactivates the installed lock, which is allowed only outside cloud mode. In cloud mode the
 * handler throws a translated ApplicationException before touching any service or repository.
 * Otherwise it asks the external lock service to deactivate and reacts to the boolean result. The
 * request has no fields, and DeactiveLockSerialAsync is called without arguments.
 */
using MediatR;
using Microsoft.Extensions.Configuration;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Contracts.IServices;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Common.Lock.Commands;

public class DeactiveLockCommand : IRequest<BaseCommandResponse<bool>>
{
}
internal sealed class DeactiveLockCommandHandler : IRequestHandler<DeactiveLockCommand, BaseCommandResponse<bool>>
{
    private ITalrozaService _talrozaService;
    private IConfiguration _configuration;
    private IUnitOfWorkContext _unitOfWorkContext;
    private ITranslate _translate;
    public DeactiveLockCommandHandler(ITalrozaService talrozaService,
        IConfiguration configuration,
        IUnitOfWorkContext unitOfWorkContext,
        ITranslate translate)
    {
        _talrozaService = talrozaService;
        _configuration = configuration;
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }
    public async Task<BaseCommandResponse<bool>> Handle(DeactiveLockCommand request, CancellationToken cancellationToken)
    {
        if (_configuration.GetSection("Configuration").GetSection("IsCloud").Value.Equals("true",
                StringComparison.CurrentCultureIgnoreCase))
        {
            throw new ApplicationException(_translate.GetValue("غیر فعال کردن قفل امکان پذیر نمی باشد"));
        }
        IUnitOfWork unitofWork = _unitOfWorkContext.GetUnitOfWork();
        // The service result gates the local cleanup. The stored extended property is cleared only
        // after the service reports success. A false result leaves the stored data in place and
        // surfaces as a translated exception instead of a false response.
        var result=await _talrozaService.DeactiveLockSerialAsync();
        if (result)
        {            
            //حذف اطلاعاتی ذخیره شده در دیتابیس
            await unitofWork.MasterRepository.ClearExtendedPropertyAsync();
            return new BaseCommandResponse<bool>
            {
                Data=true,
            };
        }
        else
        {
            throw new ApplicationException(_translate.GetValue("خطا در غیر فعال کردن قفل"));
        }        
    }
}
