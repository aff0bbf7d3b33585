/*
 * Answers GetCountSessionQuery. It asks the web-session repository of the default unit of work for
 * the count matching the request's session id, and wraps that number in a response. Any exception
 * becomes an error response instead of propagating, so callers must check Error. On failure Data
 * stays at its default of zero.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Extended.Token.Queries;

internal sealed class GetCountSessionQueryHandler : IRequestHandler<GetCountSessionQuery, BaseCommandResponse<int>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetCountSessionQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<int>> Handle(GetCountSessionQuery request, CancellationToken cancellationToken)
    {
        try
        {
            var count = await _unitOfWorkContext.GetUnitOfWork().WebSessionRepository.GetCountBySessionAsync(request.SessionId);
            return new BaseCommandResponse<int>() { Data = count };
        }
        catch (Exception ex)
        {
            // Data is left at zero here, so a zero count is only meaningful when Error is false.
            return new BaseCommandResponse<int>() { Error = true, Message = ex.Message };
        }
    }
}
