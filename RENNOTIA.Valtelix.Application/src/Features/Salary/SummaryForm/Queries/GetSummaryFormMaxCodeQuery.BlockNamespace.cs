/*
 * Returns the largest summary form code held by the repository. The query type carries no data and
 * only routes the request to this handler through MediatR.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Salary.SummaryForm;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.SummaryForm.Queries
{
    public class GetSummaryFormMaxCodeQuery : IRequest<BaseCommandResponse<long>>
    {
    }

    internal sealed class GetSummaryFormMaxCodeQueryHandler(IUnitOfWorkContext unitOfWorkContext) : IRequestHandler<GetSummaryFormMaxCodeQuery, BaseCommandResponse<long>>
    {
        public async Task<BaseCommandResponse<long>> Handle(GetSummaryFormMaxCodeQuery request, CancellationToken cancellationToken)
        {
            var unitOfWork = unitOfWorkContext.GetUnitOfWork();
            // The value goes back unchanged as Data with no message, so the repository decides
            // what an empty table yields.
            var queryResult = await unitOfWork.SummaryFormRepository.GetMaxCodeAsync();

            return new BaseCommandResponse<long>() { Data = queryResult };
        }
    }
}
