/*
 * Exports the filtered and sorted capitalist list to Excel through the shared Tools helper. The
 * string that ExportExcel produces is returned in the response Data.
 */
using MediatR;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Hosting;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Capitalist;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.Utils;
using Tools = RENNOTIA.Valtelix.Application.Utils.Tools;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Capitalist.Queries;

public sealed class GetCapitalistExcelQuery : ExportExcelModel, IRequest<BaseCommandResponse<string>>
{
}

internal sealed class GetCapitalistExcelQueryHandler : IRequestHandler<GetCapitalistExcelQuery, BaseCommandResponse<string>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;
    private readonly IHttpContextAccessor _httpContextAccessor;
    private readonly IWebHostEnvironment _hostingEnvironment;

    public GetCapitalistExcelQueryHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, IHttpContextAccessor httpContextAccessor, IWebHostEnvironment hostingEnvironment)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
        _httpContextAccessor = httpContextAccessor;
        _hostingEnvironment = hostingEnvironment;
    }

    public async Task<BaseCommandResponse<string>> Handle(GetCapitalistExcelQuery request, CancellationToken cancellationToken)
    {
        // Passes -1 where the list query passes PageNo, and otherwise makes the same repository
        // call with the request's Filter and Sort.
        var capitalists = await _unitOfWorkContext.GetUnitOfWork().CapitalistRepository.GetAllAsync(request.Filter, request.Sort, -1);

        // Tools needs the translator, the HTTP context accessor and the host environment. The
        // handler holds these only to construct a new Tools for each request.
        Tools tools = new(_translate, _httpContextAccessor, _hostingEnvironment);
        // Only the Result rows are exported, typed as CapitalistHeaderDto; the columns come from
        // the request.
        var address = tools.ExportExcel<CapitalistHeaderDto>(capitalists.Result, request.Columns);
        return new BaseCommandResponse<string> { Data = address };
    }
}
