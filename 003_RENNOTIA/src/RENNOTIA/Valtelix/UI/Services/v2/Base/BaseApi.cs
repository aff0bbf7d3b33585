using AutoMapper;
using MediatR;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using System.Data;
using System.Reflection;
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
    /// address to download it from, like Tools.ExportExcel: columns (property names separated by
    /// ",") gives the columns and their order, all properties when empty; the headers are the
    /// documented captions of T's properties, else their names. addRowNumber puts a row-number
    /// column first.
    /// </summary>
    protected string ExportExcel<T>(IEnumerable<T> list, string columns, bool addRowNumber)
    {
        var properties = typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance)
            .Where(x => x.CanRead && x.GetIndexParameters().Length == 0)
            .ToList();
        var names = columns.IsEmpty()
            ? properties.Select(x => x.Name).ToList()
            : columns.Split(',').Select(x => x.Trim()).Where(x => x.IsNotEmpty()).ToList();
        var exported = names
            .Select(name => properties.FirstOrDefault(x => x.Name.Equals(name, StringComparison.OrdinalIgnoreCase)))
            .Where(x => x != null)
            .Distinct()
            .ToList();

        var documentation = Path.Combine(AppContext.BaseDirectory, typeof(T).Assembly.GetName().Name + ".xml");
        var captions = System.IO.File.Exists(documentation)
            ? new Tools(_translate, _httpContextAccessor, _webHostEnvironment).GetColumnNames(typeof(T))
            : new Dictionary<string, string>();

        var table = new DataTable();
        foreach (var property in exported)
        {
            var type = Nullable.GetUnderlyingType(property!.PropertyType) ?? property.PropertyType;
            var isPlain = type.IsPrimitive || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime) || type == typeof(TimeSpan);
            table.Columns.Add(property.Name, isPlain && type != typeof(char) ? type : typeof(string));
        }

        foreach (var item in list ?? [])
        {
            var row = table.NewRow();
            foreach (var property in exported)
            {
                var value = property!.GetValue(item);
                row[property.Name] = value == null ? DBNull.Value : table.Columns[property.Name]!.DataType == typeof(string) ? value.ToString() : value;
            }
            table.Rows.Add(row);
        }

        var fileName = Guid.NewGuid().ToString().Replace("-", "").Substring(0, 20) + ".xlsx";
        var path = _httpContextAccessor.HttpContext?.Request.PathBase.Value.ToStringEmpty();
        var baseUrl = path!.EndsWith("/") ? path : path + "/";
        var excelFile = Path.Combine(_webHostEnvironment.WebRootPath ?? "", "temp_attachment", fileName);

        table.ExportExcel(excelFile,
            string.Join(",", exported.Select(x => x!.Name)),
            string.Join(",", exported.Select(x => captions.TryGetValue(x!.Name, out var caption) && caption.IsNotEmpty() ? caption.Replace(",", " ") : x.Name)),
            null, addRowNumber);

        return $"{baseUrl}temp_attachment/{fileName}";
    }
}
