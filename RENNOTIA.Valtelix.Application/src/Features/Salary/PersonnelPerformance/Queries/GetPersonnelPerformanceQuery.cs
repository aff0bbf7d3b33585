/*
 * Defines the request for a single personnel-performance record keyed by a numeric code, and the
 * handler that answers it.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Salary.PersonnelPerformance;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.PersonnelPerformance.Queries
{
    public class GetPersonnelPerformanceQuery : IRequest<BaseCommandResponse<PersonnelPerformanceDto>>
    {
        /// <summary>
        /// The code is non-nullable, so a request that omits it binds as zero and is still sent to
        /// the repository.
        /// </summary>
        public long Code { get; set; }
    }

    internal sealed partial class GetPersonnelPerformanceQueryHandler : IRequestHandler<GetPersonnelPerformanceQuery, BaseCommandResponse<PersonnelPerformanceDto>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
    }
}
