/*
 * Stores a login's state on its web session. The whole TGn_LoginInfo is serialized to JSON and
 * passed through TextExtensions.CodeStringDotNet. The result is written together with the session
 * id and the active module as an int.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Text.Json;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Extended.Token.Command;

public class UpdateWebSessionCommand : IRequest<BaseCommandResponse<bool>>
{
    public TGn_LoginInfo? LoginInfo { get; set; }
}

internal sealed class UpdateWebSessionCommandHandler : IRequestHandler<UpdateWebSessionCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public UpdateWebSessionCommandHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<bool>> Handle(UpdateWebSessionCommand request, CancellationToken cancellationToken)
    {
        IUnitOfWork unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        string content = TextExtensions.CodeStringDotNet(JsonSerializer.Serialize(request.LoginInfo));

        string sessionId = request?.LoginInfo?.SessionId;

        // ActiveModule is passed as its int value; no SaveChanges follows here, and Data is true
        // once UpdateAsync completes.
        await unitOfWork.WebSessionRepository.UpdateAsync(content, sessionId, (int)request.LoginInfo.ActiveModule);

        return new()
        {
            Data = true
        };
    }
}
