/*
 * Handles a MediatR query that exports SMS templates to a spreadsheet. It reads the templates from
 * the SMS template repository using the request's filter and sort. It then passes those rows and
 * the requested columns to Tools.ExportExcel and returns the resulting string as Data. The handler
 * builds a Tools instance on each call from its injected translator, HTTP context accessor and
 * hosting environment.
 */
using MediatR;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.Utils;
using Tools = RENNOTIA.Valtelix.Application.Utils.Tools;

namespace RENNOTIA.Valtelix.Application.Features.General.SmsTemplate.Queries;

internal sealed class GetExcelSmsTemplateQueryHandler : IRequestHandler<GetExcelSmsTemplateQuery, BaseCommandResponse<string>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;
    private readonly IHttpContextAccessor _httpContextAccessor;
    private readonly IWebHostEnvironment _hostingEnvironment;

    public GetExcelSmsTemplateQueryHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, IHttpContextAccessor httpContextAccessor, IWebHostEnvironment hostingEnvironment)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
        _httpContextAccessor = httpContextAccessor;
        _hostingEnvironment = hostingEnvironment;
    }

    public async Task<BaseCommandResponse<string>> Handle(GetExcelSmsTemplateQuery request, CancellationToken cancellationToken)
    {
        // pageNo -1 fetches all matching templates instead of one page, so the export is
        // not cut to a page size.
        var data = await _unitOfWorkContext.GetUnitOfWork().SmsTemplateRepository.GetAllAsync(request.Filter, request.Sort, pageNo: -1);
        // The handler's fields are set only in the constructor, so building Tools here repeats the
        // same wiring on every request.
        var tools = new Tools(_translate, _httpContextAccessor, _hostingEnvironment);
        // The repository's Result collection holds the rows, and request.Columns decides which
        // fields of each row go into the export.
        var excel = tools.ExportExcel(data.Result, request.Columns);
        // Only Data is set, so Message and any other response members keep their default values.
        return new BaseCommandResponse<string>
        {
            Data = excel,
        };
    }
}
