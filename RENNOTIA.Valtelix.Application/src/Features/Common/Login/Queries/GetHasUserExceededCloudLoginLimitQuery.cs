/*
 * Decides whether a lock has reached its limit of cloud users online. It returns that limit, the
 * online users, and the caller's admin flag and name. The allowed count comes from the lock
 * details via GetLockDetailsQuery, and the online list comes from GetCloudOnlineUserListQuery;
 * both are sent through MediatR.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Common.Lock;
using RENNOTIA.Valtelix.Application.DTOs.General.User;
using RENNOTIA.Valtelix.Application.Features.Common.Lock.Queries;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Common.Login.Queries;

public class GetHasUserExceededCloudLoginLimitQuery : IRequest<BaseCommandResponse<UserLoginLimitStatusDto>>
{
    public string LockSerial { get; set; }
    public int WebUserCode { get; set; }
    public int SessionIdExpireTime { get; set; } = 60;
}

internal sealed class GetHasUserExceededCloudLoginLimitQueryHandler : IRequestHandler<GetHasUserExceededCloudLoginLimitQuery, BaseCommandResponse<UserLoginLimitStatusDto>>
{
    private readonly IUnitOfWorkContext unitOfWorkContext;
    private readonly IMediator mediator;
    public GetHasUserExceededCloudLoginLimitQueryHandler(IUnitOfWorkContext unitOfWorkContext, IMediator mediator)
    {
        this.unitOfWorkContext = unitOfWorkContext;
        this.mediator = mediator;
    }
    public async Task<BaseCommandResponse<UserLoginLimitStatusDto>> Handle(GetHasUserExceededCloudLoginLimitQuery request, CancellationToken cancellationToken)
    {
        var valtelixUow = unitOfWorkContext.GetUnitOfWork();
        // When WebUserCode is 0, this default non-admin user is kept and no lookup runs. Otherwise
        // the portal-key lookup gets "G" plus the serial as its second argument, and a null result
        // throws further down.
        UserLiteDto user = new UserLiteDto();
        user.IsAdmin = false;
        if (request.WebUserCode != 0)
            user = await valtelixUow.UserRepository.GetByPortalKeyAsync(request.WebUserCode, $"G{request.LockSerial}");

        var result = new UserLoginLimitStatusDto();
        BaseCommandResponse<IEnumerable<LockDetailDto>> lockDetailList = await mediator.Send(new GetLockDetailsQuery { LockSerial = request.LockSerial });
        // The quota is the Qty of the detail with ProductCode 261184. When no such detail exists
        // the quota is 0, and any quota not above 0 never sets IsLimitReached.
        var onlineUserccp = lockDetailList.Data.FirstOrDefault(x => x.ProductCode == 261184);
        var ccp = onlineUserccp == null ? 0 : onlineUserccp.Qty.ToInt(-1);
        // No DatabaseName is set, so the online list is read with that query's default empty name.
        var querytResult = await mediator.Send(new GetCloudOnlineUserListQuery { SessionIdExpireTime = request.SessionIdExpireTime, LockSerial = request.LockSerial });
        var onlineUserQty = querytResult.Data.Count();
        // The limit is reached only when online users exceed the quota. With ccp 5, six users
        // online reaches it and five does not.
        bool isMax = ccp > 0 && (onlineUserQty >= ccp + 1);
        result.IsLimitReached = isMax;
        result.MaxAllowedUsers = ccp;
        result.OnlineUsers = querytResult.Data;
        if (user != null)
        {
            result.IsAdmin = user.IsAdmin;
            result.UserName = user.Name;
        }
        else
        {
            // The limit fields are already filled at this point, but throwing discards them.
            throw new System.Exception("کاربر شما به این پایگاه داده دسترسی ندارد جهت استفاده لازم است ابتدا دعوت به نسخه ابری انجام شود");
        }


        return result;


    }
}
