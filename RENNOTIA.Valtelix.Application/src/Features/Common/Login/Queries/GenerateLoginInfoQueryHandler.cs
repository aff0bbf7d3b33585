/*
 * Finds the user named by a login request, builds that user's login info, stores it as a web
 * session and returns it. Handle chooses the database, resolves the user from one of three kinds
 * of credentials, and calls AutoLoginCommandHandler.BuildLoginInfoAsync. It then inserts a
 * WebSession that carries the new session id.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.User;
using RENNOTIA.Valtelix.Application.Features.Common.Login.Commands;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Extended;
using System.Text.Json;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Common.Login.Queries;

/// <summary>
/// The login info and web session of the user that the access key, the portal user or the user
/// name and password name, built as AutoLoginCommandHandler builds them for the system admin.
/// </summary>
internal sealed class GenerateLoginInfoQueryHandler : IRequestHandler<GenerateLoginInfoQuery, BaseCommandResponse<TGn_LoginInfo>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly IMediator _mediator;
    private readonly ITranslate _translate;

    public GenerateLoginInfoQueryHandler(IUnitOfWorkContext unitOfWorkContext, IMediator mediator, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _mediator = mediator;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<TGn_LoginInfo>> Handle(GenerateLoginInfoQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        // A missing or empty DatabaseName falls back to the database of the current unit-of-work
        // context. The chosen name is used by every lookup and by the stored session.
        var databaseName = request.DatabaseName.IsNotEmpty() ? request.DatabaseName! : _unitOfWorkContext.GetDatabaseName();

        // Credentials are tried in a fixed order. A non-empty AccessKey wins, then WebUserId, and
        // only when neither is given are UserName and Password used, with CheckByUserName passed
        // through. The ! operators assume the caller filled in whichever pair is reached.
        UserLiteDto? user = request.AccessKey.IsNotEmpty()
            ? await unitOfWork.UserRepository.GetByAccessKeyAsync(request.AccessKey!, databaseName)
            : request.WebUserId.HasValue
                ? await unitOfWork.UserRepository.GetByPortalKeyAsync(request.WebUserId.Value, databaseName)
                : await unitOfWork.UserRepository.GetByPasswordAsync(request.UserName!, request.Password!, request.CheckByUserName, databaseName);
        // Every failed lookup returns the same password-incorrect message with Error set, even an
        // unknown access key or portal user, and no session is written.
        if (user == null)
            return new BaseCommandResponse<TGn_LoginInfo> { Error = true, Message = _translate.PasswordIncorrect };

        // The user's code, name and admin flag are all that the shared builder receives.
        var loginInfo = await AutoLoginCommandHandler.BuildLoginInfoAsync(_mediator, user.Code, user.Name, user.IsAdmin, cancellationToken);
        // The login info is stored as JSON passed through CodeStringDotNet. The response carries
        // the object itself, not this string.
        var loginInfoJson = JsonSerializer.Serialize(loginInfo).CodeStringDotNet();
        // The session's id is the one inside the login info, so the stored row and the returned
        // object refer to the same session.
        var webSession = new WebSession(loginInfo.SessionId, loginInfoJson, user.Code, user.Name, databaseName, loginInfo.CompanyName, user.IsAdmin, null, request.Device?.DeviceName, null);
        // The session row is inserted before the response is built, so a failed insert throws and
        // no login info is returned.
        await unitOfWork.WebSessionRepository.InsertAsync(webSession);
        return new BaseCommandResponse<TGn_LoginInfo> { Data = loginInfo };
    }
}
