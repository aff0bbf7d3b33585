/*
 * Exports the cheque book list to Excel. The handler reads cheque books through GetAllAsync with
 * the request's filter and sort, then passes the rows and chosen columns to Tools.ExportExcel. The
 * string that call returns becomes the response data.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.Utils;
using Tools = RENNOTIA.Valtelix.Application.Utils.Tools;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Hosting;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.ChequeBook;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.ChequeBook.Queries;

/// <summary>
/// Has no members of its own: Filter, Sort and Columns come from ExportExcelModel.
/// </summary>
public sealed class GetChequeBookExcelQuery : ExportExcelModel, IRequest<BaseCommandResponse<string>>
{
}

internal sealed class GetChequeBookExcelQueryHandler
    : IRequestHandler<GetChequeBookExcelQuery, BaseCommandResponse<string>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;
    private readonly IHttpContextAccessor _httpContextAccessor;
    private readonly IWebHostEnvironment _hostingEnvironment;

    public GetChequeBookExcelQueryHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, IHttpContextAccessor httpContextAccessor, IWebHostEnvironment hostingEnvironment)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
        _httpContextAccessor = httpContextAccessor;
        _hostingEnvironment = hostingEnvironment;
    }

    public async Task<BaseCommandResponse<string>> Handle(GetChequeBookExcelQuery request, CancellationToken cancellationToken)
    {
        var chequeBooks = await _unitOfWorkContext.GetUnitOfWork().ChequeBookRepository.GetAllAsync(request.Filter, request.Sort, -1);

        // Tools is built per request from the translator, HTTP context accessor and host
        // environment, so nothing is kept between exports.
        var tools = new Tools(_translate, _httpContextAccessor, _hostingEnvironment);
        // chequeBooks.Result is taken as non-null, and request.Columns goes to ExportExcel as
        // given.
        var address = tools.ExportExcel<ChequeBookDto>(chequeBooks.Result!, request.Columns);

        return new BaseCommandResponse<string>
        {
            Data = address
        };
    }
}
