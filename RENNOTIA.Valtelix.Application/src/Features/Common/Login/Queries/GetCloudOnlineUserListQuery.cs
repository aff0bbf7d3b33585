/*
 * Lists the cloud users online for a lock serial, read from the web sessions of a given database.
 * It then adds a local login time and an elapsed-duration string to each entry before returning
 * them.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Extended;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Common.Login.Queries;

public class GetCloudOnlineUserListQuery : IRequest<BaseCommandResponse<IEnumerable<OnlineUserModel>>>
{
    public string LockSerial { get; set; }
    public string UserName { get; set; }
    /// <summary>
    /// Passed unchanged to the repository's online-user lookup.
    /// </summary>
    public int SessionIdExpireTime { get; set; } = 60;
    public string DatabaseName { get; set; } = "";
}

internal sealed class GetCloudOnlineUserListQueryHandler : IRequestHandler<GetCloudOnlineUserListQuery, BaseCommandResponse<IEnumerable<OnlineUserModel>>>
{
    private readonly IUnitOfWorkContext unitOfWorkContext;

    public GetCloudOnlineUserListQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        this.unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<IEnumerable<OnlineUserModel>>> Handle(GetCloudOnlineUserListQuery request, CancellationToken cancellationToken)
    {

        // Opens a unit of work for request.DatabaseName rather than using the context's current
        // one, as the other handlers here do.
        var valtelixUow = unitOfWorkContext.Create(request.DatabaseName, true);
        var result = await valtelixUow.WebSessionRepository.GetCloudOnlineUserListAsync(request.LockSerial, request.UserName, request.SessionIdExpireTime);
        foreach (var onlineUser in result)
        {
            onlineUser.LoginDateTimeLocal = onlineUser.LoginDateTime.GetSystemDate();
            // Duration is the time since LoginDateTime measured against DateTime.Now. The hh
            // format shows only the hours component and drops whole days, so 25h 3m 4s prints as
            // 01:03:04.
            var ts = DateTime.Now.Subtract(onlineUser.LoginDateTime);
            ts = TimeSpan.FromSeconds(ts.TotalSeconds);
            onlineUser.Duration = ts.ToString(@"hh\:mm\:ss");
        }
        return BaseCommandResponse<IEnumerable<OnlineUserModel>>.Success(result, "عملیات با موفقیت انجام شد", "");
    }
}
