/*
 * Fetches notice-center entries for the current user's active module. The handler derives a
 * numeric notice code from the IsCloud configuration flag and the module held in the login token.
 * It passes that code and the request's expiry date to the notify-center repository, then wraps
 * the resulting list in a success response.
 */
using MediatR;
using Microsoft.Extensions.Configuration;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Enums;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Dtos.Notify;

namespace RENNOTIA.Valtelix.Application.Features.Notify.Queries;


/// <summary>
/// The only input is an optional expiry date string, which is handed to the repository unchanged.
/// </summary>
public class GetNotifyCenterQuery : IRequest<BaseCommandResponse<List<NoticeCenterDto>>>
{
    public string? ExpireDate { get; set; }
}

internal sealed class GetNotifyCenterQueryHandler : IRequestHandler<GetNotifyCenterQuery, BaseCommandResponse<List<NoticeCenterDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITokenHelper _tokenHelper;
    private readonly IConfiguration _configuration;

    public GetNotifyCenterQueryHandler(IUnitOfWorkContext unitOfWorkContext, ITokenHelper tokenHelper, IConfiguration configuration)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _tokenHelper = tokenHelper;
        _configuration = configuration;
    }

    public async Task<BaseCommandResponse<List<NoticeCenterDto>>> Handle(GetNotifyCenterQuery request, CancellationToken cancellationToken)
    {
        // Only the notice code and expiry date are supplied. The first and third repository
        // arguments are passed as null.
        var notices = await _unitOfWorkContext.GetUnitOfWork().NotifyCenterRepository.GetAsync(null,GetNoticCode(),null, request.ExpireDate);
       

        // The response always reports success with a fixed message. An empty result still comes
        // back as an empty list.
        return BaseCommandResponse<List<NoticeCenterDto>>.Success(notices.ToList(), "عملیات با موفقیت انجام شد", "");
    }

    /// <summary>
    /// Picks a notice code from the Configuration:IsCloud setting and the active module. The cloud
    /// and on-premises branches use different codes for each module, for example Valtelix gives 24
    /// in cloud mode and 1 otherwise.
    /// </summary>
    private long GetNoticCode()
    {
        // The comparison ignores case, so "True" or "TRUE" select the cloud branch. Any other
        // value falls to the on-premises branch. For example, IsCloud set to "TRUE" with the
        // Meldevik module returns 28.
        if (_configuration.GetSection("Configuration").GetSection("IsCloud").Value.Equals("true", StringComparison.CurrentCultureIgnoreCase))
        {
            if (_tokenHelper.LoginInfo.ActiveModule == ValtelixModule.Melroria)
            {
                return 26;
            }
            if (_tokenHelper.LoginInfo.ActiveModule == ValtelixModule.Meldevik)
            {
                return 28;
            }
            if (_tokenHelper.LoginInfo.ActiveModule == ValtelixModule.Valtelix)
            {
                return 24;
            }

        }
        else
        {
            if (_tokenHelper.LoginInfo.ActiveModule == ValtelixModule.Melroria)
            {
                return 25;
            }
            if (_tokenHelper.LoginInfo.ActiveModule == ValtelixModule.Meldevik)
            {
                return 27;
            }
            if (_tokenHelper.LoginInfo.ActiveModule == ValtelixModule.Valtelix)
            {
                return 1;
            }
        }

        // Reached when the active module is none of the three checked, in either branch. The
        // repository then receives code 0.
        return 0;
    }
}
