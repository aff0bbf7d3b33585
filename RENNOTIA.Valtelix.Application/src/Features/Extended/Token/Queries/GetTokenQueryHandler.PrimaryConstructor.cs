/*
 * Looks up one web session for a user in a named database and returns it, or null, as the
 * response's Data.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Extended;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Settings;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace RENNOTIA.Valtelix.Application.Features.Extended.Token.Queries;

internal sealed class GetTokenQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    : IRequestHandler<GetWebSessionQuery, BaseCommandResponse<WebSessionDto?>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;

    public async Task<BaseCommandResponse<WebSessionDto?>> Handle(GetWebSessionQuery request,
        CancellationToken cancellationToken)
    {
        // Create runs first with the requested name, and GetDatabaseName is read only afterward.
        // The repository therefore receives the name the context reports after Create, not
        // request.DatabaseName directly.
        IUnitOfWork unitOfWork = _unitOfWorkContext.Create(request.DatabaseName, true);
        string databaseName = _unitOfWorkContext.GetDatabaseName();

        WebSessionDto? data = await unitOfWork.WebSessionRepository.GetAsync(60, databaseName, request.UserCode, request.SessionId);

        return new()
        {
            Data = data
        };
    }
}
