/*
 * Exports currency types to a spreadsheet. The query carries filter, sort and column choices
 * inherited from ExportExcelModel. The handler loads the matching rows from the currency type
 * repository and hands them to Tools.ExportExcel. The string that call produces is the only thing
 * returned to the caller, as Data.
 */
using System.Threading;
using System.Threading.Tasks;
using MediatR;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.CurrencyType;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.Utils;
using Tools = RENNOTIA.Valtelix.Application.Utils.Tools;

namespace RENNOTIA.Valtelix.Application.Features.General.CurrencyType.Queries;

public sealed class GetExcelCurrencyTypeQuery : ExportExcelModel, IRequest<BaseCommandResponse<string>>
{
}

internal sealed class GetExcelCurrencyTypeQueryHandler : IRequestHandler<GetExcelCurrencyTypeQuery, BaseCommandResponse<string>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;
    private readonly IHttpContextAccessor _httpContextAccessor;
    private readonly IWebHostEnvironment _hostingEnvironment;

    public GetExcelCurrencyTypeQueryHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, IHttpContextAccessor httpContextAccessor, IWebHostEnvironment hostingEnvironment)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
        _httpContextAccessor = httpContextAccessor;
        _hostingEnvironment = hostingEnvironment;
    }

    public async Task<BaseCommandResponse<string>> Handle(GetExcelCurrencyTypeQuery request, CancellationToken cancellationToken)
    {
        // Only Filter and Sort are passed here, while the paged list query also passes PageNo.
        var list = await _unitOfWorkContext.GetUnitOfWork().CurrencyTypeRepository.GetAllAsync(request.Filter, request.Sort);
        // A new Tools is built for every request from the injected translation, HTTP context and
        // hosting services, and list.Result and request.Columns go to ExportExcel as they are.
        var tools = new Tools(_translate, _httpContextAccessor, _hostingEnvironment);
        var fileUrl = tools.ExportExcel(list.Result, request.Columns);
        return new BaseCommandResponse<string>
        {
            Data = fileUrl
        };
    }
}
