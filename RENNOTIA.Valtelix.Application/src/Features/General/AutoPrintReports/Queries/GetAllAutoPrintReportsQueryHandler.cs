/*
 * Answers GetAllAutoPrintReportsQuery. It fetches a page of auto-print report entries from the
 * repository of the default unit of work using the request's filter, sort and page number. Each
 * entry is copied into an AutoPrintReportsDto, and the copies are returned with the repository's
 * total record count. Repository exceptions are not caught.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories; // تغییر: استفاده از IUnitOfWorkContext
using RENNOTIA.Valtelix.Application.DTOs.General.AutoPrint;
using RENNOTIA.Valtelix.Application.DTOs.General.AutoPrintReports;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.AutoPrintReports.Queries;

internal sealed class GetAllAutoPrintReportsQueryHandler : IRequestHandler<GetAllAutoPrintReportsQuery, BaseCommandResponse<ResultSet<AutoPrintReportsDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    public GetAllAutoPrintReportsQueryHandler(IUnitOfWorkContext unitOfWorkContext) 
    {
        _unitOfWorkContext= unitOfWorkContext;
    }
    	
    public async Task<BaseCommandResponse<ResultSet<AutoPrintReportsDto>>> Handle(GetAllAutoPrintReportsQuery request, 
        CancellationToken cancellationToken)
    {
        var autoList = await _unitOfWorkContext.GetUnitOfWork().AutoPrintReportsRepository.GetAllAsync
            (filter: request.Filter, sort:request.Sort,pageNo: request.PageNo);

        // Only the current page's entries are mapped.
        var ls = autoList.Result;
        var res = new List<AutoPrintReportsDto>();

        // Seven fields are copied per entry. A property added to AutoPrintReportsDto keeps its
        // default until it is assigned in this block.
        foreach (var item in ls)
        {
            res.Add(new AutoPrintReportsDto()
            {
                Code = item.Code,
                CodeAutoPrint = item.CodeAutoPrint,
                ResendCount = item.ResendCount,
                ReportParams = item.ReportParams,
                RegDateTime = item.RegDateTime,
                DoneState = item.DoneState,
                SendDateTime = item.SendDateTime
            });
        }

        // RecordCount comes from the repository rather than res.Count, so paging still sees the
        // full total. For example, a 20-row page out of 95 reports 95.
        return new BaseCommandResponse<ResultSet<AutoPrintReportsDto>>
        {
            Data = new ResultSet<AutoPrintReportsDto>
            {
                RecordCount = autoList.RecordCount,
                Result=res
            }
        };
    }
}
