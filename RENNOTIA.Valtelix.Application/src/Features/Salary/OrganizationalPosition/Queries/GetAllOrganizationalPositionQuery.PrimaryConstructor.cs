using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace RENNOTIA.Valtelix.Application.Features.Salary.OrganizationalPosition.Queries;

/// <summary>
/// Query for retrieving all organizational positions.
/// Supports filtering, sorting and paging.
/// </summary>
public class GetAllOrganizationalPositionQuery: FilterModel,
    IRequest<BaseCommandResponse<ResultSet<CodeNameModel>>>
{
}
/// <summary>
/// Handler for the <see cref="GetAllOrganizationalPositionQuery"/>.
/// Processes the query to retrieve organizational positions from the data source.
/// </summary>
internal sealed class GetAllOrganizationalPositionQueryHandler(IUnitOfWorkContext unitOfWorkContext) : IRequestHandler<GetAllOrganizationalPositionQuery, BaseCommandResponse<ResultSet<CodeNameModel>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;

    public async Task<BaseCommandResponse<ResultSet<CodeNameModel>>> Handle(GetAllOrganizationalPositionQuery request, CancellationToken cancellationToken)
    {
        // Filter, sort and page number are forwarded unchanged. The handler adds no defaults or
        // bounds, so the repository decides what an empty filter or missing page means.
        var result = await _unitOfWorkContext.GetUnitOfWork().OrganizationalPositionRepository.GetAllAsync(request.Filter, request.Sort, request.PageNo);

        // No message is set, and the response carries only the result set.
        return new BaseCommandResponse<ResultSet<CodeNameModel>> { Data = result };
    }
}
