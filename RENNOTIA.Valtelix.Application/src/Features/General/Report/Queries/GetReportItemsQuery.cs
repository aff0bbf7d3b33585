/*
 * Serves a MediatR query for report items. The handler takes a unit of work from the context and
 * asks its report repository for items filtered by group name, language and systemic flag, plus
 * the search text and selected code inherited from ComboItemParamDto. It then wraps the returned
 * result set as the response data, with no message.
 */
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.DTOs.General.Report;
using RENNOTIA.Valtelix.Application.Enums.General;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;
using System.Threading;
using System.Threading.Tasks;

namespace RENNOTIA.Valtelix.Application.Features.General.Report.Queries;

public class GetReportItemsQuery : ComboItemParamDto, IRequest<BaseCommandResponse<ResultSet<ReportItemDto>>>
{
    public string GroupName { get; set; }
    /// <summary>
    /// Lang and IsSystemic are nullable, and GetItemsAsync receives them unchanged, including null.
    /// </summary>
    public Language? Lang { get; set; }
    public bool? IsSystemic { get; set; }
}

internal sealed class GetReportItemsQueryHandler : IRequestHandler<GetReportItemsQuery, BaseCommandResponse<ResultSet<ReportItemDto>>>
{
    private IUnitOfWorkContext _unitOfWorkContext;

    public GetReportItemsQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<ResultSet<ReportItemDto>>> Handle(GetReportItemsQuery request, CancellationToken cancellationToken)
    {
        var db = _unitOfWorkContext.GetUnitOfWork();

        var res = await db.ReportRepository.GetItemsAsync(request.GroupName, request.Lang, request.IsSystemic, request.Search, request.SelectedCode);

        return new BaseCommandResponse<ResultSet<ReportItemDto>>
        {
            Data = res,
        };
    }
}
