/*
 * Answers a parameterless MediatR query with the largest summary form code. The handler reads it
 * through the summary form repository of the unit of work that the injected context supplies, and
 * wraps it in a response.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.SummaryForm.Queries;

/// <summary>
/// Query to get the maximum SummaryForm code.
/// </summary>
public class GetSummaryFormMaxCodeQuery : IRequest<BaseCommandResponse<long>>
{
}

/// <summary>
/// Handler for GetSummaryFormMaxCodeQuery.
/// </summary>
internal sealed class GetSummaryFormMaxCodeQueryHandler(
    IUnitOfWorkContext unitOfWorkContext)
    : IRequestHandler<GetSummaryFormMaxCodeQuery, BaseCommandResponse<long>>
{
    public async Task<BaseCommandResponse<long>> Handle(
        GetSummaryFormMaxCodeQuery request,
        CancellationToken cancellationToken)
    {
        var maxCode = await unitOfWorkContext.GetUnitOfWork().SummaryFormRepository.GetMaxCodeAsync();

        // Only Data is set. Any other response fields keep the defaults that BaseCommandResponse
        // gives them.
        return new BaseCommandResponse<long>
        {
            Data = maxCode
        };
    }
}
