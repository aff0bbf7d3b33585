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
/// Query for retrieving OrganizationalPosition items information.
/// Used to request and retrieve items of OrganizationalPosition.
/// </summary>
public class GetOrganizationalPositionItemsQuery : DTOs.ComboItemParamDto,
    IRequest<BaseCommandResponse<ResultSet<CodeNameModel>>>
{
}
/// <summary>
/// Handler for the <see cref="GetOrganizationalPositionItemsQuery"/>.
/// Processes the query to retrieve OrganizationalPosition items from the data source and return items.
/// </summary>
internal sealed class GetOrganizationalPositionItemsQueryHandler(IUnitOfWorkContext unitOfWorkContext) : IRequestHandler<GetOrganizationalPositionItemsQuery, BaseCommandResponse<ResultSet<CodeNameModel>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;

    /// <summary>
    /// Returns code and name pairs for a selection list, wrapped in the standard response with no
    /// message.
    /// </summary>
    public async Task<BaseCommandResponse<ResultSet<CodeNameModel>>> Handle(GetOrganizationalPositionItemsQuery request, CancellationToken cancellationToken)
    {
        // The search text and the selected code are both forwarded unchanged, with no trimming or
        // checking in this handler.
        var result = await _unitOfWorkContext.GetUnitOfWork().OrganizationalPositionRepository.GetItemsAsync(request.Search, request.SelectedCode);

        return new BaseCommandResponse<ResultSet<CodeNameModel>> { Data = result };
    }
}
