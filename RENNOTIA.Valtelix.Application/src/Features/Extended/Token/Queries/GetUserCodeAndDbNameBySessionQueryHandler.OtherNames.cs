/*
 * Answers GetUserCodeAndDbNameBySessionQuery. It looks up user information for a session id
 * through the web-session repository of the default unit of work and returns it as a
 * UserCodeDbNameDto. Any exception is converted into a response with Error set and the exception
 * message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.WebSession;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Extended.Token.Queries;

internal sealed class GetUserCodeAndDbNameBySessionQueryHandler : IRequestHandler<GetUserCodeAndDbNameBySessionQuery, BaseCommandResponse<UserCodeDbNameDto>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetUserCodeAndDbNameBySessionQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }
    
    public async Task<BaseCommandResponse<UserCodeDbNameDto>> Handle(GetUserCodeAndDbNameBySessionQuery request, CancellationToken cancellationToken)
    {
        try
        {
            // GetUnitOfWork is used rather than Create because the request carries no database
            // name. The session id is the only input.
            var list = await _unitOfWorkContext.GetUnitOfWork().WebSessionRepository.GetUserInfoBySessionAsync(request.SessionId);
            var response = new BaseCommandResponse<UserCodeDbNameDto>() { Data = list };

            return response;
        }
        catch (Exception ex)
        {
            // Exceptions end here, so a caller never sees the original exception type, only its
            // message text.
            return new BaseCommandResponse<UserCodeDbNameDto>() { Error = true, Message = ex.Message };
        }
    }
}
