/*
 * Declares the unit-of-work context field of the partial handler that returns treaty rows as a
 * result set of TreatyRowDto.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Salary.TreatyRow;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.TreatyRow.Queries;

internal sealed partial class GetAllTreatyRowQueryHandler : IRequestHandler<GetAllTreatyRowQuery, BaseCommandResponse<ResultSet<TreatyRowDto>>>
{
    private IUnitOfWorkContext _unitOfWorkContext;
}
