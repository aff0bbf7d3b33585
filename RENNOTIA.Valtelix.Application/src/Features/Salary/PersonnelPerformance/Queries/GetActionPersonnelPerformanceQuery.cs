/*
 * Defines the request that asks the personnel-performance repository for an action result. It
 * filters by workshop, type, a personnel-code range and month/year, and the handler declared
 * beside it answers the request.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Salary.PersonnelPerformance;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.PersonnelPerformance.Queries
{
    public class GetActionPersonnelPerformanceQuery : ActionFooterModel, IRequest<BaseCommandResponse<PersonnelPerformanceActionDto>>
    {
        public long? WorkshopCode { get; set; }
        public short? Type { get; set; }
        /// <summary>
        /// Lower and upper personnel codes are both nullable and are passed through unchanged, so
        /// how the range is applied is decided by the repository.
        /// </summary>
        public long? FromPersonnelCode { get; set; }
        public long? ToPersonnelCode { get; set; }
        public short? Month { get; set; }
        public short? Year { get; set; }
    }

    internal sealed partial class GetActionPersonnelPerformanceQueryHandler : IRequestHandler<GetActionPersonnelPerformanceQuery, BaseCommandResponse<PersonnelPerformanceActionDto>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
    }
}
