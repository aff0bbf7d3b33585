/*
 * Answers the web-session count query with the number returned by the repository's GetCountAsync,
 * wrapped in BaseCommandResponse; the request's fields and the cancellation token are not used.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Extended.Token.Queries;

/// <summary>
/// Counts the web sessions that carry a lock serial.
/// </summary>
internal sealed class GetWebSessionCountQueryHandler : IRequestHandler<GetWebSessionCountQuery, BaseCommandResponse<int>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetWebSessionCountQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<int>> Handle(GetWebSessionCountQuery request, CancellationToken cancellationToken)
    {
        try
        {
            var count = await _unitOfWorkContext.GetUnitOfWork().WebSessionRepository.GetCountAsync();
            return new BaseCommandResponse<int>() { Data = count };
        }
        catch (Exception ex)
        {
            // Failures are caught and returned with Error set and the exception's message, leaving
            // Data unset, so the count is never thrown past this handler.
            return new BaseCommandResponse<int>() { Error = true, Message = ex.Message };
        }
    }
}
