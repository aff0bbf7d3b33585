/*
 * Answers GetLoginInfoFromTokenListQuery. It reads the list of login entries for a session from
 * the web-session repository of a unit of work opened on the requested database, and returns the
 * list in a response. Failures are reported as a response with Error set and the exception
 * message, not as a thrown exception.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Exceptions;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Extended.Token.Queries;

internal sealed class GetLoginInfoFromTokenListQueryHandler : IRequestHandler<GetLoginInfoFromTokenListQuery, BaseCommandResponse<List<TokenModel>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetLoginInfoFromTokenListQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<List<TokenModel>>> Handle(GetLoginInfoFromTokenListQuery request, CancellationToken cancellationToken)
    {
        try
        {
            // Create is given the request's database name, where the count and user-info handlers
            // use GetUnitOfWork. As a result, the lookup runs against the database the caller
            // named. The session id and timeout are passed through unchanged.
            var list = await _unitOfWorkContext.Create(request.DatabaseName, true).WebSessionRepository.GetLoginInfoList(request.SessionId, request.SessionTimeOut); 
            return new BaseCommandResponse<List<TokenModel>>() { Data = list };
        }
        catch (Exception ex)
        {
            // The list stays null in a failed response, so callers should test Error before
            // reading Data.
            return new BaseCommandResponse<List<TokenModel>>() { Error = true, Message = ex.Message };
        }
    }
}
