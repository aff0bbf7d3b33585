/*
 * Answers the list query in one repository call. It takes a unit of work from the injected
 * context, passes the filters, sort, page number, selection criteria and field list to
 * GetAllAsync, and returns the resulting set as response data.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Salary.PersonnelPerformance;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using System.Threading;
using System.Threading.Tasks;

namespace RENNOTIA.Valtelix.Application.Features.Salary.PersonnelPerformance.Queries
{

    internal sealed partial class GetAllPersonnelPerformanceQueryHandler
        : IRequestHandler<GetAllPersonnelPerformanceQuery, BaseCommandResponse<ResultSet<PersonnelPerformanceDto>>>
    {
        private IUnitOfWorkContext unitOfWorkContext { get; set; }

        public GetAllPersonnelPerformanceQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            this.unitOfWorkContext = unitOfWorkContext;
        }

        public async Task<BaseCommandResponse<ResultSet<PersonnelPerformanceDto>>> Handle(
            GetAllPersonnelPerformanceQuery request,
            CancellationToken cancellationToken)
        {
            // Argument order matters: Year comes before Month, and Filter, Sort and PageNo from
            // FilterModel come before the two string options. A mismatch between same-typed values
            // would compile and silently swap them.
            var result = await unitOfWorkContext.GetUnitOfWork().PersonnelPerformanceRepository.GetAllAsync(request.WorkshopCode, request.Type, request.Year, request.Month, request.FromPersonnelCode, request.ToPersonnelCode, request.Filter, request.Sort, request.PageNo, request.SelectionCriteria, request.Fields);
            return new BaseCommandResponse<ResultSet<PersonnelPerformanceDto>>
            {
                Data = result,
            };
        }
    }
}
