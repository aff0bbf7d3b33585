/*
 * Defines the paged list request for personnel-performance rows. It carries the same workshop,
 * type, personnel-range and period filters as the action query, plus filtering, sorting and paging
 * inherited from FilterModel, and the handler declared beside it answers the request.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Salary.PersonnelPerformance;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.PersonnelPerformance.Queries
{
    public class GetAllPersonnelPerformanceQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<PersonnelPerformanceDto>>>
    {
        public long? WorkshopCode { get; set; }
        public short? Type { get; set; }
        public long? FromPersonnelCode { get; set; }
        public long? ToPersonnelCode { get; set; }
        public short? Month { get; set; }
        public short? Year { get; set; }
        /// <summary>
        /// Selection criteria and the field list are plain strings and reach the repository without
        /// any check here.
        /// </summary>
        public string SelectionCriteria { get; set; }
        public string Fields { get; set; }
    }

    internal sealed partial class GetAllPersonnelPerformanceQueryHandler : IRequestHandler<GetAllPersonnelPerformanceQuery, BaseCommandResponse<ResultSet<PersonnelPerformanceDto>>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
    }
}
