/*
 * Runs the action query by passing every filter to the personnel-performance repository, together
 * with the action footer and filter inherited from ActionFooterModel, and then wrapping the
 * returned DTO in a response.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Salary.PersonnelPerformance;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace RENNOTIA.Valtelix.Application.Features.Salary.PersonnelPerformance.Queries
{

    internal sealed partial class GetActionPersonnelPerformanceQueryHandler
        : IRequestHandler<GetActionPersonnelPerformanceQuery, BaseCommandResponse<PersonnelPerformanceActionDto>>
    {
        private IUnitOfWorkContext unitOfWorkContext { get; set; }

        public GetActionPersonnelPerformanceQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            this.unitOfWorkContext = unitOfWorkContext;
        }

        public async Task<BaseCommandResponse<PersonnelPerformanceActionDto>> Handle(
            GetActionPersonnelPerformanceQuery request,
            CancellationToken cancellationToken)
        {
            // Arguments are positional, and Year is passed before Month, the reverse of their
            // order on the query. Keep this order matched to GetActionAsync, because both are the
            // same type and a swap would still compile.
            var result = await unitOfWorkContext.GetUnitOfWork().PersonnelPerformanceRepository.GetActionAsync(request.WorkshopCode, request.Type, request.Year, request.Month, request.FromPersonnelCode, request.ToPersonnelCode, request.ActionFooter, request.Filter);
            // Only Data is set, so no message goes with the result.
            return new BaseCommandResponse<PersonnelPerformanceActionDto>
            {
                Data = result,
            };
        }
    }
}
