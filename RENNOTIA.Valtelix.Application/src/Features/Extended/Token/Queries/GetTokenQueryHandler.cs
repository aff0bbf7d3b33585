/*
 * Looks up one web session for a user code and session id, returning the repository's possibly
 * null WebSessionDto as the response Data.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Extended;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Extended.Token.Queries;

internal sealed class GetTokenQueryHandler : IRequestHandler<GetWebSessionQuery, BaseCommandResponse<WebSessionDto>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;


    public GetTokenQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<WebSessionDto>> Handle(GetWebSessionQuery request, CancellationToken cancellationToken)
    {

        // The database name given to GetAsync is read from the context after this Create call, not
        // taken from request.DatabaseName directly.
        var unitOfWork = _unitOfWorkContext.Create(request.DatabaseName, true);
        string dbName = _unitOfWorkContext.GetDatabaseName();
        // The constant 60 is passed as GetAsync's first argument; a null result is returned as
        // Data without any error flag.
        WebSessionDto? result = await unitOfWork.WebSessionRepository.GetAsync(60, dbName, request.UserCode, request.SessionId);
        return new BaseCommandResponse<WebSessionDto>
        {
            Data = result
        };
    }
}
