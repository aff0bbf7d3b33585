/*
 * Serves a paged, filtered list of insurance job records. The query inherits its filter, sort and
 * page number from FilterModel, and the handler passes them straight to the insurance job
 * repository and wraps the returned result set in a response.
 */
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Salary.InsuranceJob;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.Salary.InsuranceJob.Queries;

public class GetAllInsuranceJobQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<InsuranceJobDto>>>;

internal sealed class GetAllInsuranceJobQueryHandler(IUnitOfWorkContext unitOfWorkContext) : IRequestHandler<GetAllInsuranceJobQuery, BaseCommandResponse<ResultSet<InsuranceJobDto>>>
{
    public async Task<BaseCommandResponse<ResultSet<InsuranceJobDto>>> Handle(GetAllInsuranceJobQuery request, CancellationToken cancellationToken)
    {
        var result = await unitOfWorkContext.GetUnitOfWork().InsuranceJobRepository.GetAllAsync(request.Filter, request.Sort, request.PageNo);

        // Only Data is filled; list reads carry no message.
        return new BaseCommandResponse<ResultSet<InsuranceJobDto>>
        {
            Data = result
        };
    }
}
