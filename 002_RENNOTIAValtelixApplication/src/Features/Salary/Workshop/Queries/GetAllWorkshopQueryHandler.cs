using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Salary.Workshop;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.Workshop.Queries
{
    /// <summary>
    /// Returns one page of workshops, passing filter, sort and page number straight to the
    /// repository.
    /// </summary>
    internal sealed class GetAllWorkshopQueryHandler : IRequestHandler<GetAllWorkshopQuery, BaseCommandResponse<ResultSet<WorkshopDto>>>
    {
        private readonly IUnitOfWorkContext unitOfWorkContext;
        public GetAllWorkshopQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            this.unitOfWorkContext = unitOfWorkContext;
        }

        public async Task<BaseCommandResponse<ResultSet<WorkshopDto>>> Handle(GetAllWorkshopQuery request, CancellationToken cancellationToken)
        {
            // No validation runs on this query, so the repository receives the request values as
            // they arrive.
            ResultSet<WorkshopDto> entity = await unitOfWorkContext.GetUnitOfWork().WorkshopRepository.GetAllAsync(request.Filter, request.Sort, request.PageNo);

            return new BaseCommandResponse<ResultSet<WorkshopDto>> { Data = entity };
        }
    }
}
