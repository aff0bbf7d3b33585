/*
 * Lists wage rulings for a year and month that have no matching wage receipt, optionally limited
 * by workshop, service location and a selection criteria string. The handler first rewrites date
 * column names in the client's sort and filter text, then forwards everything to the repository.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.DTOs.Salary.WageRuling;
namespace RENNOTIA.Valtelix.Application.Features.Salary.WageRuling.Queries;

public class GetNoneReceiptWageRulingQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<WageRulingDto>>>
{
    public int Year { get; set; }
    public int Month { get; set; }
    public long? ServiceLocationCode { get; set; }
    public long? WorkshopCode { get; set; }
    public string? SelectionCriteria { get; set; }
    public string? Fields { get; set; }
}


internal sealed class GetNoneReceiptWageRulingQueryHandler : IRequestHandler<GetNoneReceiptWageRulingQuery, BaseCommandResponse<ResultSet<WageRulingDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    public GetNoneReceiptWageRulingQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<ResultSet<WageRulingDto>>> Handle(GetNoneReceiptWageRulingQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();


        // Replace date fields in Sort and Filter
        request.Sort = request.Sort.Replace("RegDate", "RegDateLocal")
                                   .Replace("FromDate", "FromDateLocal")
                                   .Replace("ToDate", "ToDateLocal");
        // Filter text that calls dbo.FarsiDate on a raw date column becomes the plain local
        // column, e.g. "dbo.FarsiDate([ToDate]) = x" turns into "ToDateLocal = x". Like Sort
        // above, Filter must be non-null because Replace is called on it directly, and the
        // rewritten strings are stored back on the request itself.
        request.Filter = request.Filter.Replace("dbo.FarsiDate([RegDate])", "RegDateLocal")
                                       .Replace("dbo.FarsiDate([FromDate])", "FromDateLocal")
                                       .Replace("dbo.FarsiDate([ToDate])", "ToDateLocal");

        // Note the argument order: WorkshopCode goes before ServiceLocationCode, unlike the
        // property order in the query; Fields and SelectionCriteria are forwarded unchanged.
        var data = await unitOfWork.WageRulingRepository
                              .GetAllNoneWageReceiptAsync(request.Year, request.Month, request.WorkshopCode,
                                                          request.ServiceLocationCode, request.SelectionCriteria,
                                                          request.Filter, request.Sort, request.PageNo, request.Fields);

        return new BaseCommandResponse<ResultSet<WageRulingDto>>()
        {
            Data = data
        };
    }
}
