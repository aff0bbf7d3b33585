/*
 * Fetches an action summary for wage receipts under the same optional filters as the list query.
 * The handler passes those filters, ActionFooter and Filter to
 * WageReceiptRepository.GetActionAsync, without sort, page number, SelectionCriteria or Fields. It
 * returns one WageReceiptActionDto rather than a result set.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Salary.WageReceipt;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.WageReceipt.Queries;

public class GetWageReceiptActionQuery : ActionFooterModel, IRequest<BaseCommandResponse<WageReceiptActionDto>>
{
    /// <summary>
    /// These ten filters mirror GetAllWageReceiptQuery member for member, so a filter added there
    /// must be added here too if both are to select the same receipts.
    /// </summary>
    public long? TreatyRowCode { get; set; }
    public long? ServiceLocationCode { get; set; }
    public long? WorkshopCode { get; set; }
    public long? ProjectAccountCode { get; set; }
    public int? Year { get; set; }
    public int? Month { get; set; }
    public long? FromPersonnelCode { get; set; }
    public long? ToPersonnelCode { get; set; }
    public DateTime? FromDate { get; set; }
    public DateTime? ToDate { get; set; }
}

internal sealed class GetWageReceiptActionQueryHandler : IRequestHandler<GetWageReceiptActionQuery, BaseCommandResponse<WageReceiptActionDto>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetWageReceiptActionQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<WageReceiptActionDto>> Handle(GetWageReceiptActionQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // This is a positional call: the ten filter values go in declaration order, and
        // ActionFooter and Filter come last.
        WageReceiptActionDto wageReceiptAction = await unitOfWork.WageReceiptRepository.GetActionAsync(request.TreatyRowCode,
            request.ServiceLocationCode, request.WorkshopCode, request.ProjectAccountCode, request.Year,
            request.Month, request.FromPersonnelCode, request.ToPersonnelCode, request.FromDate,
            request.ToDate, request.ActionFooter, request.Filter);

        return new BaseCommandResponse<WageReceiptActionDto>
        {
            Data = wageReceiptAction
        };
    }
}
