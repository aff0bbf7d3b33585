/*
 * Exports fiscal years to a spreadsheet along the same path as the currency type export. The
 * filter and sort from ExportExcelModel select rows from the fiscal year repository, and
 * Tools.ExportExcel receives them with the requested columns. The string that call returns goes
 * back as Data.
 */
using MediatR;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.FiscalYear;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.Utils;
using Tools = RENNOTIA.Valtelix.Application.Utils.Tools;

namespace RENNOTIA.Valtelix.Application.Features.General.FiscalYear.Queries;

public sealed class GetExcelFiscalYearQuery : ExportExcelModel, IRequest<BaseCommandResponse<string>>
{
}

internal sealed class GetExcelFiscalYearQueryHandler : IRequestHandler<GetExcelFiscalYearQuery, BaseCommandResponse<string>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;
    private readonly IHttpContextAccessor _httpContextAccessor;
    private readonly IWebHostEnvironment _hostingEnvironment;

    public GetExcelFiscalYearQueryHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, IHttpContextAccessor httpContextAccessor, IWebHostEnvironment hostingEnvironment)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
        _httpContextAccessor = httpContextAccessor;
        _hostingEnvironment = hostingEnvironment;
    }

    public async Task<BaseCommandResponse<string>> Handle(GetExcelFiscalYearQuery request, CancellationToken cancellationToken)
    {
        // GetAllAsync gets no page number here, so the export uses whatever that call returns for
        // the given filter and sort.
        var list = await _unitOfWorkContext.GetUnitOfWork().FiscalYearRepository.GetAllAsync(request.Filter, request.Sort);
        // A new Tools is built for every request from the injected translation, HTTP context and
        // hosting services, so no Tools instance is shared between exports.
        var tools = new Tools(_translate, _httpContextAccessor, _hostingEnvironment);
        var fileUrl = tools.ExportExcel(list.Result, request.Columns);
        return new BaseCommandResponse<string>
        {
            Data = fileUrl
        };
    }
}
