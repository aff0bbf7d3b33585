/*
 * Serializes the login info to JSON with System.Text.Json, runs the text through CodeStringDotNet,
 * and stores it through the repository with the session id and the active module number. No
 * SaveChanges is called here.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using System.Text.Json;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Extended.Token.Command;

internal sealed class UpdateWebSessionCommandHandler : IRequestHandler<UpdateWebSessionCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public UpdateWebSessionCommandHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }


    public async Task<BaseCommandResponse<bool>> Handle(UpdateWebSessionCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        string loginInfo = System.Text.Json.JsonSerializer.Serialize(request.LoginInfo).CodeStringDotNet();
        string sessionId = request?.LoginInfo?.SessionId;
        // ActiveModule is cast to int before it reaches UpdateAsync.
        await unitOfWork.WebSessionRepository.UpdateAsync(loginInfo, sessionId, (int)request.LoginInfo.ActiveModule);
        return new BaseCommandResponse<bool>() { Data = true };
    }
}
