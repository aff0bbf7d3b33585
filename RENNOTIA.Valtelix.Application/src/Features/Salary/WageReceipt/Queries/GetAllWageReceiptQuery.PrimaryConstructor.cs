/*
 * Returns a page of wage receipts. Optional filters cover treaty row, service location, workshop,
 * project account, year, month, a personnel code range and a date range, alongside FilterModel's
 * filter, sort and page number. The handler passes each value unchanged to
 * WageReceiptRepository.GetAllAsync and wraps the result set. SelectionCriteria and Fields travel
 * as named arguments next to filter, sort and page number.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Salary.WageReceipt;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;


namespace RENNOTIA.Valtelix.Application.Features.Salary.WageReceipt.Queries;

public class GetAllWageReceiptQuery:FilterModel,IRequest<BaseCommandResponse<ResultSet<WageReceiptDto>>>
{
    public long? TreatyRowCode { get; set; }
    public long? ServiceLocationCode { get; set; }
    public long? WorkshopCode { get; set; }
    public long? ProjectAccountCode { get; set; }

    public int? Year { get; set; }
    public int? Month { get; set; }

    /// <summary>
    /// The two personnel codes bound a range. Either can be null, and how an open end is treated is
    /// left to the repository.
    /// </summary>
    public long? FromPersonnelCode { get; set; }
    public long? ToPersonnelCode { get; set; }

    public DateTime? FromDate { get; set; }
    public DateTime? ToDate { get; set; }

    public string? SelectionCriteria { get; set; }
    public string? Fields { get; set; }

}

internal sealed class GetAllWageReceiptQueryHandler(IUnitOfWorkContext unitOfWorkContext) : IRequestHandler<GetAllWageReceiptQuery,
    BaseCommandResponse<ResultSet<WageReceiptDto>>>
{
    public async Task<BaseCommandResponse<ResultSet<WageReceiptDto>>> Handle(GetAllWageReceiptQuery request, CancellationToken cancellationToken)
    {
        // The first ten arguments are positional and several share the type long?, so they must
        // stay in the order of GetAllAsync's parameters; a swap between two codes would still
        // compile.
        var data = await unitOfWorkContext.GetUnitOfWork().WageReceiptRepository.GetAllAsync(request.TreatyRowCode,
            request.ServiceLocationCode, request.WorkshopCode,
            request.ProjectAccountCode, request.Year, request.Month, request.FromPersonnelCode, request.ToPersonnelCode,
            request.FromDate, request.ToDate,
            filter: request.Filter, sort: request.Sort,
            pageNo: request.PageNo,
            selectionCriteria: request.SelectionCriteria, fields: request.Fields);

        return new BaseCommandResponse<ResultSet<WageReceiptDto>> { Data = data };
    }
}
