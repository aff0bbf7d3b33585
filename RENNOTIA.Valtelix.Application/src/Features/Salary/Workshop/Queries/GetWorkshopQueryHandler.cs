/*
 * Loads one workshop by Code from the WorkshopRepository and wraps the result in a
 * BaseCommandResponse, with no further checks or message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Salary.Workshop;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.Workshop.Queries
{
    internal sealed partial class GetWorkshopQueryHandler : IRequestHandler<GetWorkshopQuery, BaseCommandResponse<WorkshopDto>>
    {
        private readonly IUnitOfWorkContext unitOfWorkContext;
        public GetWorkshopQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            this.unitOfWorkContext = unitOfWorkContext;
        }

        public async Task<BaseCommandResponse<WorkshopDto>> Handle(GetWorkshopQuery request, CancellationToken cancellationToken)
        {
            // GetAsync returns a nullable WorkshopDto. A null result is handed back as Data rather
            // than raised as an error, so callers must test Data before using it.
            WorkshopDto? entity = await unitOfWorkContext.GetUnitOfWork().WorkshopRepository.GetAsync(request.Code);

            return new BaseCommandResponse<WorkshopDto> { Data = entity };
        }
    }
}
