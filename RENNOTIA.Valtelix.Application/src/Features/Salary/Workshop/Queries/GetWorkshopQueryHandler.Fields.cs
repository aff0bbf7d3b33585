/*
 * Declares the readonly unit-of-work context held by the MediatR handler that answers
 * GetWorkshopQuery with a response carrying a WorkshopDto.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Salary.Workshop;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.Workshop.Queries;

internal sealed partial class GetWorkshopQueryHandler : IRequestHandler<GetWorkshopQuery, BaseCommandResponse<WorkshopDto>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
}
