/*
 * Exports to a spreadsheet the wage-ruling rows returned by GetAllNoneWageReceiptAsync for one
 * year and month. The query adds the period and optional workshop and service-location codes to
 * the filter, sort and column settings it inherits from ExportExcelModel. The handler passes all
 * of these to the repository, gives the resulting rows to Tools.ExportExcel and returns the string
 * it produces as Data. A new Tools is created on each call from the injected services.
 */
using MediatR;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.Utils;
using Tools = RENNOTIA.Valtelix.Application.Utils.Tools;

namespace RENNOTIA.Valtelix.Application.Features.Salary.WageRuling.Queries;

public class ExportExcelNoneReceiptWageRulingQuery : ExportExcelModel
  , IRequest<BaseCommandResponse<string>>
{
  public int Year { get; set; }
  public int Month { get; set; }
  /// <summary>
  /// Both codes are nullable and reach the repository as given, so what a null code does to the
  /// selection is decided there.
  /// </summary>
  public long? ServiceLocationCode { get; set; }
  public long? WorkshopCode { get; set; }
}

internal sealed class ExportExcelNoneReceiptWageRulingQueryHandler : IRequestHandler<ExportExcelNoneReceiptWageRulingQuery, BaseCommandResponse<string>>
{
  private readonly IUnitOfWorkContext _unitOfWorkContext;
  private readonly ITranslate _translate;
  private readonly IHttpContextAccessor _httpContextAccessor;
  private readonly IWebHostEnvironment _hostingEnvironment;

  public ExportExcelNoneReceiptWageRulingQueryHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, IHttpContextAccessor httpContextAccessor, IWebHostEnvironment hostingEnvironment)
  {
    _unitOfWorkContext = unitOfWorkContext;
    _translate = translate;
    _httpContextAccessor = httpContextAccessor;
    _hostingEnvironment = hostingEnvironment;
  }

  public async Task<BaseCommandResponse<string>> Handle(ExportExcelNoneReceiptWageRulingQuery request, CancellationToken cancellationToken)
  {
    // pageNo of -1 asks the repository for every matching row, not one page, so the file
    // holds the whole filtered set.
    var allNoneWageReceiptAsync = await _unitOfWorkContext.GetUnitOfWork().WageRulingRepository.GetAllNoneWageReceiptAsync(request.Year, request.Month, request.WorkshopCode, request.ServiceLocationCode, filter: request.Filter, sort: request.Sort, pageNo: -1);
    // Tools needs the translator, HTTP context accessor and hosting environment that the handler
    // received in its constructor.
    var tools = new Tools(_translate, _httpContextAccessor, _hostingEnvironment);
    // Columns comes from ExportExcelModel and chooses which fields of each row appear in the
    // exported file.
    var data = tools.ExportExcel(allNoneWageReceiptAsync.Result, request.Columns);
    return new BaseCommandResponse<string>
    {
      Data = data,
    };
  }
}
