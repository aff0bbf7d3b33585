/*
 * Serves a paged, filtered and sorted list of insurance jobs through MediatR. The query gets
 * Filter, Sort and PageNo from FilterModel. The handler passes them to the insurance job
 * repository of the current unit of work and wraps the returned ResultSet in a response.
 */
using AutoMapper;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Salary.InsuranceJob;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.InsuranceJob.Queries
{
    public class GetAllInsuranceJobQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<InsuranceJobDto>>>
    {
        public GetAllInsuranceJobQuery()
        {
        }
    }

    internal sealed class GetAllInsuranceJobQueryHandler : IRequestHandler<GetAllInsuranceJobQuery, BaseCommandResponse<ResultSet<InsuranceJobDto>>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;

        public GetAllInsuranceJobQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }

        public async Task<BaseCommandResponse<ResultSet<InsuranceJobDto>>> Handle(GetAllInsuranceJobQuery request, CancellationToken cancellationToken)
        {
             
            // No mapping happens here, because the repository already returns InsuranceJobDto
            // rows. The three filter values are passed in this order: filter, sort, page number.
            var result = await _unitOfWorkContext.GetUnitOfWork().InsuranceJobRepository.GetAllAsync(request.Filter, request.Sort, request.PageNo);
            return new BaseCommandResponse<ResultSet<InsuranceJobDto>>() { Data = result };
        }
    }
}
