/*
 * Declares the unit-of-work context field of the handler that answers GetTreatyRowItemsQuery with
 * a ResultSet of CodeNameModel items.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.TreatyRow.Queries;

internal sealed partial class GetTreatyRowItemsQueryHandler : IRequestHandler<GetTreatyRowItemsQuery, BaseCommandResponse<ResultSet<CodeNameModel>>>
{
    private IUnitOfWorkContext _unitOfWorkContext;
}
