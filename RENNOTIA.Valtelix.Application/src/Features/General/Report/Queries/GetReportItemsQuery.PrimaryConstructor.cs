/*
 * Answers a report item lookup. The query adds a group name, language and systemic flag to the
 * inherited search and selected-code fields. The handler hands all five to the current unit of
 * work's report repository and returns its result set as Data, with nothing added.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.DTOs.General.Report;
using RENNOTIA.Valtelix.Application.Enums.General;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.Report.Queries;

public class GetReportItemsQuery : ComboItemParamDto, IRequest<BaseCommandResponse<ResultSet<ReportItemDto>>>
{
    public string? GroupName { get; set; }
    public Language? Lang { get; set; }
    public bool? IsSystemic { get; set; }
}

internal sealed class GetReportItemsQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    : IRequestHandler<GetReportItemsQuery, BaseCommandResponse<ResultSet<ReportItemDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;

    public async Task<BaseCommandResponse<ResultSet<ReportItemDto>>>
    Handle(GetReportItemsQuery request, CancellationToken cancellationToken)
    {
        // Null GroupName, Lang or IsSystemic values go through unchanged, so GetItemsAsync alone
        // decides how each narrows the lookup.
        var result = await _unitOfWorkContext.GetUnitOfWork().ReportRepository.GetItemsAsync(request.GroupName, request.Lang, request.IsSystemic, request.Search, request.SelectedCode);

        return new BaseCommandResponse<ResultSet<ReportItemDto>>()
        {
            Data = result,
        };
    }
}
