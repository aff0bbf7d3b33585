/*
 * Looks up a user by portal user id in a named database and wraps the user in a
 * BaseCommandResponse. Handle passes only webUserId and databaseName to GetUserAsync. As a result,
 * the portal-key path runs whenever WebUserId has a value, and a null WebUserId falls through to
 * the other branches with null arguments.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.User;
using RENNOTIA.Valtelix.Application.Responses;
using System;
using System.Threading;
using System.Threading.Tasks;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Common.Login.Queries;

public class GetUserByWebUserCodeQuery : IRequest<BaseCommandResponse<UserLiteDto>>
{
    public int? WebUserId { get; set; }
    public string DatabaseName { get; set; }
}

internal sealed class GetUserByWebUserCodeQueryHandler : IRequestHandler<GetUserByWebUserCodeQuery, BaseCommandResponse<UserLiteDto>>
{
    private readonly IUnitOfWorkContext unitOfWorkContext;
    public GetUserByWebUserCodeQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        this.unitOfWorkContext = unitOfWorkContext;
    }
    public async Task<BaseCommandResponse<UserLiteDto>> Handle(GetUserByWebUserCodeQuery request, CancellationToken cancellationToken)
    {
        var user = await GetUserAsync(null, null, false, null, request.WebUserId, request.DatabaseName);
        // With WebUserId set, a missing user throws inside GetUserAsync instead of reaching here,
        // so a null Data can only come from the access-key or password lookups.
        if (user == null)
        {
            return new BaseCommandResponse<UserLiteDto> { Data = null };
        }

        return new BaseCommandResponse<UserLiteDto> { Data = user };


    }
    /// <summary>
    /// Picks one lookup by priority: webUserId first, then a non-empty accessKey, then user name
    /// and password.
    /// </summary>
    private async Task<UserLiteDto> GetUserAsync(string userName, string password, bool checkByUserName, string accessKey, int? webUserId, string databaseName)
    {
        var valtelixUow = unitOfWorkContext.GetUnitOfWork();

        if (webUserId != null)
        {
            var user = await valtelixUow.UserRepository.GetByPortalKeyAsync(webUserId.Value, databaseName);
            if (user == null)
            {
                throw new Exception("کاربر پرتال در پایگاه داده فوق فاقد کاربر فعال می باشد!");
            }
            return user;

        }
        else if (accessKey.IsNotEmpty())
        {
            return await valtelixUow.UserRepository.GetByAccessKeyAsync(accessKey, databaseName);
        }
        else
        {
            // The password is sent encoded with CodeStringDotNet, the same encoding
            // AutoLoginCommand applies to session JSON, so the repository receives the encoded
            // form.
            return await valtelixUow.UserRepository.GetByPasswordAsync(userName, password.CodeStringDotNet(), checkByUserName, databaseName);
        }
    }
}
