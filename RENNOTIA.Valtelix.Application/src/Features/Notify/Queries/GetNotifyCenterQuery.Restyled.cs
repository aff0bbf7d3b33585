/*
 * Returns the notification-center entries for the caller's current module. The handler turns two
 * inputs into one numeric notice code: whether the Configuration:IsCloud setting reads "true", and
 * the active module in the login info. It passes that code and the request's ExpireDate to the
 * notify-center repository, then wraps the rows as a list in a success response.
 */
using MediatR;
using Microsoft.Extensions.Configuration;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Enums;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Dtos.Notify;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Notify.Queries;

public class GetNotifyCenterQuery:IRequest<BaseCommandResponse<List<NoticeCenterDto>>>
{
    /// <summary>
    /// Passed to the repository as the raw string, with no parsing or format check here.
    /// </summary>
    public string ExpireDate { set; get; }
}

internal sealed class GetNotifyCenterQueryHandler:IRequestHandler<GetNotifyCenterQuery,BaseCommandResponse<List<NoticeCenterDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITokenHelper _tokenHelper;
    private readonly IConfiguration _configuration;

    public GetNotifyCenterQueryHandler(IUnitOfWorkContext unitOfWorkContext, ITokenHelper tokenHelper,
        IConfiguration configuration)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _tokenHelper = tokenHelper;
        _configuration = configuration;
    }
    
    public async Task<BaseCommandResponse<List<NoticeCenterDto>>> Handle(GetNotifyCenterQuery request, CancellationToken cancellationToken)
    {
        // Only the notice code and ExpireDate narrow the query; the other two arguments are passed
        // as null.
        var data = await _unitOfWorkContext.GetUnitOfWork().NotifyCenterRepository
            .GetAsync(null, GetNoticCode(), null, request.ExpireDate);
        
        return BaseCommandResponse<List<NoticeCenterDto>>.Success(data.ToList(),"عملیات با موفقیت انجام شد");
        
    }

    /// <summary>
    /// get code of current module for notification 
    /// </summary>
    private long GetNoticCode()
    {
        // The setting's Value is read directly, so the key must exist; any casing of "true" counts
        // as cloud.
        var isCloud = _configuration.GetSection("Configuration").GetSection("IsCloud")
            .Value.Equals("true", StringComparison.CurrentCultureIgnoreCase);
        
        // Each module maps to a different code depending on the setting. For example, Meldevik
        // gives 28 when IsCloud is "true" and 27 otherwise, while Gheyas gives 24 or 1.
        if (isCloud)
        {
            if (_tokenHelper.LoginInfo.ActiveModule == GheyasModule.Melroria)
                return 26;
            if (_tokenHelper.LoginInfo.ActiveModule == GheyasModule.Meldevik)
                return 28;
            if (_tokenHelper.LoginInfo.ActiveModule == GheyasModule.Gheyas)
                return 24;
        }
        else
        {
            if (_tokenHelper.LoginInfo.ActiveModule == GheyasModule.Melroria)
                return 25;
            if (_tokenHelper.LoginInfo.ActiveModule == GheyasModule.Meldevik)
                return 27;
            if (_tokenHelper.LoginInfo.ActiveModule == GheyasModule.Gheyas)
                return 1;
        }
        
        // Reached when the active module matches none of the three checked, so the query then uses
        // 0 as the code.
        return 0;
    }


}
