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
/// Query for retrieving the maximum organizational position code.
/// Used to request and retrieve the maximum organizational position code.
/// </summary>
public class GetOrganizationalPositionMaxCodeQuery : IRequest<BaseCommandResponse<int>>
{
}
/// <summary>
/// Handler for the <see cref="GetOrganizationalPositionMaxCodeQuery"/>.
/// Processes the query to retrieve the maximum organizational position code from the data source.
/// </summary>
internal sealed class GetOrganizationalPositionMaxCodeQueryHandler(IUnitOfWorkContext unitOfWorkContext) : IRequestHandler<GetOrganizationalPositionMaxCodeQuery, BaseCommandResponse<int>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;

    /// <summary>
    /// The query has no parameters, and the result is a plain int wrapped in the standard response.
    /// </summary>
    public async Task<BaseCommandResponse<int>> Handle(GetOrganizationalPositionMaxCodeQuery request, CancellationToken cancellationToken)
    {
        // The value is returned as the repository gives it. Nothing is added to it or reserved
        // here, so any next-code arithmetic is left to the caller.
        var result = await _unitOfWorkContext.GetUnitOfWork().OrganizationalPositionRepository.GetMaxCodeAsync();

        return new BaseCommandResponse<int> { Data = result };
    }
}
