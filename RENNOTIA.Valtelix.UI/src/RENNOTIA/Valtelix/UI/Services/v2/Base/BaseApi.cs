using AutoMapper;
using MediatR;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using Tools = RENNOTIA.Valtelix.Application.Utils.Tools;

namespace RENNOTIA.Valtelix.UI.Services.v2.Base;

/// <summary>
/// Base of the v2 API controllers: holds what every action needs to send its request to the
/// mediator. A controller of a module derives from that module's base (SaleApi, GeneralApi ...),
/// which gives it its route; one that sets its own route derives from this class directly.
/// </summary>
[Produces("application/json")]
[ApiController]
[ApiExplorerSettings(GroupName = "v2")]
public abstract class BaseApi : ControllerBase
{
    protected readonly IMediator _mediator;
    protected readonly IMapper _mapper = null!;
    protected readonly ITokenHelper _tokenHelper = null!;
    protected readonly ITranslate _translate;
    protected readonly IHttpContextAccessor _httpContextAccessor;
    protected readonly IWebHostEnvironment _webHostEnvironment;

    protected BaseApi(IMediator mediator, ITranslate translate, IHttpContextAccessor httpContextAccessor,
        IWebHostEnvironment webHostEnvironment)
    {
        _mediator = mediator;
        _translate = translate;
        _httpContextAccessor = httpContextAccessor;
        _webHostEnvironment = webHostEnvironment;
    }

    protected BaseApi(IMediator mediator, IMapper mapper, ITokenHelper tokenHelper, ITranslate translate,
        IHttpContextAccessor httpContextAccessor, IWebHostEnvironment webHostEnvironment)
        : this(mediator, translate, httpContextAccessor, webHostEnvironment)
    {
        _mapper = mapper;
        _tokenHelper = tokenHelper;
    }

    /// <summary>
    /// Writes the rows to an Excel file under the web root's temp_attachment folder and returns the
    /// address to download it from (Tools.ExportExcel); addRowNumber puts a row-number column first.
    /// </summary>
    protected string ExportExcel<T>(IEnumerable<T> list, string columns, bool addRowNumber)
        => new Tools(_translate, _httpContextAccessor, _webHostEnvironment).ExportExcel(list, columns, addRowNumber);
}
