/*
 * Returns a WageReceiptActionDto for the same optional filters as GetAllWageReceiptQuery, plus the
 * ActionFooter and Filter inherited from ActionFooterModel. The handler forwards them to
 * WageReceiptRepository.GetActionAsync and wraps the result. Unlike the list query, it sends no
 * sort, page number, selection criteria or field list.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Salary.WageReceipt;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.WageReceipt.Queries;

public class GetWageReceiptActionQuery : ActionFooterModel, IRequest<BaseCommandResponse<WageReceiptActionDto>>
{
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

internal sealed class GetWageReceiptActionQueryHandler(IUnitOfWorkContext unitOfWorkContext) : IRequestHandler<GetWageReceiptActionQuery,
    BaseCommandResponse<WageReceiptActionDto>>
{
    public async Task<BaseCommandResponse<WageReceiptActionDto>> Handle(GetWageReceiptActionQuery request, CancellationToken cancellationToken)
    {
        // Argument order must match GetActionAsync's positional parameters: the ten filter values,
        // then ActionFooter, then filter by name. Swapping two adjacent long? codes would compile
        // without warning.
        var data = await unitOfWorkContext.GetUnitOfWork().WageReceiptRepository.GetActionAsync(request.TreatyRowCode,
            request.ServiceLocationCode, request.WorkshopCode,
            request.ProjectAccountCode, request.Year, request.Month, request.FromPersonnelCode, request.ToPersonnelCode,
            request.FromDate, request.ToDate,
            request.ActionFooter, filter: request.Filter);

        return new BaseCommandResponse<WageReceiptActionDto> { Data = data };
    }
}
