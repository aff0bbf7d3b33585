using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Salary.OrganizationalPosition;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace RENNOTIA.Valtelix.Application.Features.Salary.OrganizationalPosition.Queries;

/// <summary>
/// Query for retrieving organizational position information.
/// Used to request and retrieve organizational position by code.
/// </summary>
public class GetOrganizationalPositionQuery : IRequest<BaseCommandResponse<CodeNameModel>>
{
    /// <summary>
    /// Passed straight to the repository lookup, with no range check in this handler.
    /// </summary>
    public int Code { get; set; }
}
/// <summary>
/// Handler for the <see cref="GetOrganizationalPositionQuery"/>.
/// Processes the query to retrieve organizational position by code from the data source.
/// </summary>
internal sealed class GetOrganizationalPositionQueryHandler(IUnitOfWorkContext unitOfWorkContext) : IRequestHandler<GetOrganizationalPositionQuery, BaseCommandResponse<CodeNameModel>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;

    public async Task<BaseCommandResponse<CodeNameModel>> Handle(GetOrganizationalPositionQuery request, CancellationToken cancellationToken)
    {
        // The repository result is wrapped as it is. The handler adds no not-found check, so an
        // unknown code is handled entirely by the repository.
        var result = await _unitOfWorkContext.GetUnitOfWork().OrganizationalPositionRepository.GetAsync(request.Code);

        return new BaseCommandResponse<CodeNameModel> { Data = result };
    }
}
