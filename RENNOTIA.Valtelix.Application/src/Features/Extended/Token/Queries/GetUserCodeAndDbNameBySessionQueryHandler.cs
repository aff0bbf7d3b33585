/*
 * Resolves a session id to its user code and database name through the web session repository.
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
        // Any exception from the lookup is caught and turned into a response with Error set and
        // the exception's message, so callers must check Error rather than expect a throw.
        try
        {
            UserCodeDbNameDto data = await _unitOfWorkContext.GetUnitOfWork().WebSessionRepository.GetUserInfoBySessionAsync(request.SessionId);
            return new BaseCommandResponse<UserCodeDbNameDto>
            {
                Data = data
            };
        }
        catch (Exception ioe)
        {
            // Data is not set on this error path.
            return new BaseCommandResponse<UserCodeDbNameDto>
            {
                Error = true,
                Message = ioe.Message,
            };
        }
    }
}
