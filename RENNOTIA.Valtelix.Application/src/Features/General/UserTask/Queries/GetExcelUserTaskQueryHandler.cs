/*
 * Loads the user tasks and passes them to a Tools instance built from the injected services; that
 * instance formats the rows by the requested columns, and the resulting string is wrapped as the
 * response Data.
 */
using MediatR;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.Utils;
using Tools = RENNOTIA.Valtelix.Application.Utils.Tools;
namespace RENNOTIA.Valtelix.Application.Features.General.UserTask.Queries;

/// <summary>
/// Exports every user task matching the filter and sort to Excel and returns the string from
/// ExportExcel.
/// </summary>
internal sealed class GetExcelUserTaskQueryHandler : IRequestHandler<GetExcelUserTaskQuery, BaseCommandResponse<string>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;
    private readonly IHttpContextAccessor _httpContextAccessor;
    private readonly IWebHostEnvironment _hostingEnvironment;

    /// <summary>
    /// Only the unit-of-work context is used for data access; the other three services are kept
    /// solely to build Tools inside Handle.
    /// </summary>
    public GetExcelUserTaskQueryHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, IHttpContextAccessor httpContextAccessor, IWebHostEnvironment hostingEnvironment)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
        _httpContextAccessor = httpContextAccessor;
        _hostingEnvironment = hostingEnvironment;
    }

    public async Task<BaseCommandResponse<string>> Handle(GetExcelUserTaskQuery request, CancellationToken cancellationToken)
    {
        // pageNo -1 returns all matching rows, so a large filter result ends up in one
        // file.
        var data = await _unitOfWorkContext.GetUnitOfWork().UserTaskRepository.GetAllAsync(filter: request.Filter, sort: request.Sort, pageNo: -1);
        // A new Tools instance is built on every call.
        var tools = new Tools(_translate, _httpContextAccessor, _hostingEnvironment);
        // The row list from the result set and the request's Columns are passed through unchanged.
        var excel = tools.ExportExcel(data.Result, request.Columns);
        // Only Data is set, so Message keeps its default.
        return new BaseCommandResponse<string>
        {
            Data = excel,
        };
    }
}
