/*
 * Lists wage receipts under many optional filters. The query adds organisational, period,
 * personnel-range and date-range filters, plus SelectionCriteria and Fields strings, to the
 * FilterModel paging members. The handler forwards all fifteen values by position to
 * WageReceiptRepository.GetAllAsync and wraps the result set.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Salary.WageReceipt;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.WageReceipt.Queries;

public class GetAllWageReceiptQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<WageReceiptDto>>>
{
    public long? TreatyRowCode { get; set; }
    public long? ServiceLocationCode { get; set; }
    public long? WorkshopCode { get; set; }
    public long? ProjectAccountCode { get; set; }
    public int? Year { get; set; }
    public int? Month { get; set; }
    /// <summary>
    /// FromPersonnelCode and ToPersonnelCode are both nullable and are passed through unchanged, so
    /// what a missing end of the range means is decided by the repository.
    /// </summary>
    public long? FromPersonnelCode { get; set; }
    public long? ToPersonnelCode { get; set; }
    public DateTime? FromDate { get; set; }
    public DateTime? ToDate { get; set; }
    public string? SelectionCriteria { get; set; }
    public string? Fields { get; set; }
}

internal sealed class GetAllWageReceiptQueryHandler : IRequestHandler<GetAllWageReceiptQuery, BaseCommandResponse<ResultSet<WageReceiptDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetAllWageReceiptQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<ResultSet<WageReceiptDto>>> Handle(GetAllWageReceiptQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // Arguments are matched by position, and neighbours share types: the four leading long?
        // codes, Year and Month, the two personnel codes and the two dates. A swapped pair
        // therefore still compiles, so keep this order aligned with the repository signature.
        var result = await unitOfWork.WageReceiptRepository.GetAllAsync(request.TreatyRowCode, request.ServiceLocationCode, request.WorkshopCode,
            request.ProjectAccountCode, request.Year, request.Month, request.FromPersonnelCode, request.ToPersonnelCode,
            request.FromDate, request.ToDate, request.Filter, request.Sort, request.PageNo, request.SelectionCriteria, request.Fields);

        return new BaseCommandResponse<ResultSet<WageReceiptDto>>
        {
            Data = result
        };
    }
}
