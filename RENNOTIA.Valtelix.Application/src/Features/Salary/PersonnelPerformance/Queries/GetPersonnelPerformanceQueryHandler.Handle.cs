/*
 * Fetches one personnel-performance DTO by code through the repository of a newly obtained unit of
 * work, and returns it as response data with no message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Salary.PersonnelPerformance;
using RENNOTIA.Valtelix.Application.Responses;
using System.Threading;
using System.Threading.Tasks;

namespace RENNOTIA.Valtelix.Application.Features.Salary.PersonnelPerformance.Queries
{

    internal sealed partial class GetPersonnelPerformanceQueryHandler
        : IRequestHandler<GetPersonnelPerformanceQuery, BaseCommandResponse<PersonnelPerformanceDto>>
    {
        /// <summary>
        /// The constructor fills this in, and Handle reads it on every call.
        /// </summary>
        private IUnitOfWorkContext unitOfWorkContext { get; set; }

        public GetPersonnelPerformanceQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            this.unitOfWorkContext = unitOfWorkContext;
        }

        public async Task<BaseCommandResponse<PersonnelPerformanceDto>> Handle(
            GetPersonnelPerformanceQuery request,
            CancellationToken cancellationToken)
        {
            // Whatever GetAsync yields for an unknown code, including null, is returned as Data
            // without any check here.
            var result = await unitOfWorkContext.GetUnitOfWork().PersonnelPerformanceRepository.GetAsync(request.Code);
            return new BaseCommandResponse<PersonnelPerformanceDto>
            {
                Data = result
            };
        }
    }
}
