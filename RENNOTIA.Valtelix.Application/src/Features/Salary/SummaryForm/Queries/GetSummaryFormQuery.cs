/*
 * Fetches one summary form detail by its code through a MediatR query. The handler asks the unit
 * of work's summary form repository for that code and returns the result unchanged as the
 * response's Data.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Salary.SummaryForm;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.SummaryForm.Queries;

/// <summary>
/// Query to get a single summary form detail by code.
/// </summary>
public class GetSummaryFormQuery : IRequest<BaseCommandResponse<SummaryFormDetailDto>>
{
    public long Code { get; set; }
}

/// <summary>
/// Handler for GetSummaryFormQuery.
/// </summary>
internal sealed class GetSummaryFormQueryHandler(
    IUnitOfWorkContext unitOfWorkContext)
    : IRequestHandler<GetSummaryFormQuery, BaseCommandResponse<SummaryFormDetailDto>>
{
    public async Task<BaseCommandResponse<SummaryFormDetailDto>> Handle(
        GetSummaryFormQuery request,
        CancellationToken cancellationToken)
    {
        var form = await unitOfWorkContext.GetUnitOfWork().SummaryFormRepository.GetAsync(request.Code);

        // Whatever the repository returns for an unknown code is passed through as Data without
        // any check here.
        return new BaseCommandResponse<SummaryFormDetailDto>
        {
            Data = form
        };
    }
}
