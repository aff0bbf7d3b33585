/*
 * Answers GetLoginInfoFromTokenQuery. It opens a unit of work on the requested database through
 * Create and fetches one login entry for the session id and timeout. It mirrors the list handler
 * but returns one TokenModel. Exceptions are caught and turned into a response with Error and the
 * exception message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Exceptions;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Extended.Token.Queries;

internal sealed class GetLoginInfoFromTokenQueryHandler : IRequestHandler<GetLoginInfoFromTokenQuery, BaseCommandResponse<TokenModel>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetLoginInfoFromTokenQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<TokenModel>> Handle(GetLoginInfoFromTokenQuery request, CancellationToken cancellationToken)
    {
        try
        {
            // The true flag is passed to Create exactly as the list handler passes it, so both
            // lookups open their unit of work the same way.
            var loginInfo = await _unitOfWorkContext.Create(request.DatabaseName, true).WebSessionRepository.GetLoginInfo(request.SessionId , request.SessionTimeOut);
            return new BaseCommandResponse<TokenModel>() { Data = loginInfo };
        }
        catch (Exception ex)
        {
            // Data is null in this branch, so an error response carries no partial login entry.
            return new BaseCommandResponse<TokenModel>() { Error = true, Message = ex.Message };
        }
    }
}
