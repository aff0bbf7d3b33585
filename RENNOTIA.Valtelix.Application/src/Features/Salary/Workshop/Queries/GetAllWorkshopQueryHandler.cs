/*
 * MediatR handler for GetAllWorkshopQuery, answering with a ResultSet of WorkshopDto. It holds
 * only the unit-of-work context, through which the repositories are reached.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Salary.Workshop;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.Workshop.Queries
{
    internal sealed partial class GetAllWorkshopQueryHandler : IRequestHandler<GetAllWorkshopQuery, BaseCommandResponse<ResultSet<WorkshopDto>>>
    {
        private readonly IUnitOfWorkContext unitOfWorkContext;
        public GetAllWorkshopQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            this.unitOfWorkContext = unitOfWorkContext;
        }
    }
}
