/*
 * Declares the unit-of-work context field of the handler that answers GetTreatyRowQuery with one
 * TreatyRowDto.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Salary.TreatyRow;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.TreatyRow.Queries;

internal sealed partial class GetTreatyRowQueryHandler : IRequestHandler<GetTreatyRowQuery, BaseCommandResponse<TreatyRowDto>>
{
    private IUnitOfWorkContext _unitOfWorkContext;
}
