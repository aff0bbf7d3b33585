/*
 * Answers the web-session count query with the number returned by the repository's
 * GetCountByLockSerialAsync, wrapped in BaseCommandResponse; neither the request's fields nor the
 * cancellation token are passed on.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Extended.Token.Queries;

/// <summary>
/// Counts the lock serials that have web sessions.
/// </summary>
internal sealed class GetWebSessionCountByLockSerialQueryHandler : IRequestHandler<GetWebSessionCountByLockSerialQuery, BaseCommandResponse<int>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetWebSessionCountByLockSerialQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<int>> Handle(GetWebSessionCountByLockSerialQuery request, CancellationToken cancellationToken)
    {
        try
        {
            var count = await _unitOfWorkContext.GetUnitOfWork().WebSessionRepository.GetCountByLockSerialAsync();
            return new BaseCommandResponse<int>() { Data = count };
        }
        catch (Exception ex)
        {
            // Any exception from the unit of work or repository becomes a response with Error set
            // and the exception's message, so callers see a failure here and never a thrown
            // exception; Data is not set in that case.
            return new BaseCommandResponse<int>() { Error = true, Message = ex.Message };
        }
    }
}
