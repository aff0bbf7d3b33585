/*
 * Lists installments through a paged and filtered repository query. The request combines its own
 * installment filters with the filter, sort and page number inherited from FilterModel. The
 * handler passes all of them straight to GetAllInstallmentsAsync. It then adjusts each returned
 * row in place before wrapping the result set in the response.
 */
using RENNOTIA.Valtelix.Application.DTOs.Sale.Installment;
using MediatR;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Models;

namespace RENNOTIA.Valtelix.Application.Features.Sale.Installment.Queries;

public class GetAllInstallmentQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<InstallmentDto>>>
{
    public long? InvoiceSerial { get; set; }
    public long? CorrespondentCode { get; set; }
    public bool? IsSettle { get; set; }
    public string? FromTrackingDate { get; set; }
    public string? ToTrackingDate { get; set; }
    /// <summary>
    /// The other handlers pass comma-joined debit article codes in this position.
    /// </summary>
    public string? SelectionCriteria { get; set; }
}

internal sealed class GetAllInstallmentQueryHandler : IRequestHandler<GetAllInstallmentQuery,
    BaseCommandResponse<ResultSet<InstallmentDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetAllInstallmentQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<ResultSet<InstallmentDto>>> Handle(GetAllInstallmentQuery request,
        CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        // Filter, Sort and PageNo come from the FilterModel base class.
        var result = await unitOfWork.InvoiceRepository.GetAllInstallmentsAsync(request.InvoiceSerial,
            request.CorrespondentCode, request.IsSettle, request.FromTrackingDate, request.ToTrackingDate,
            request.SelectionCriteria, request.Filter, request.Sort, request.PageNo);


        // Only the rows of the returned page are adjusted, and they are changed in place.
        foreach (var item in result.Result)
        {
            // Fills the local date field from the stored invoice date through GetSystemDate.
            item.InvoiceDateLocal = item.InvoiceDate.GetSystemDate();
            // Both settlement strings get RemoveRight(1) before they are returned for display.
            item.SettlementTrsDocumentSerials = item.SettlementTrsDocumentSerials.RemoveRight(1);
            item.SettlementFiscalYear = item.SettlementFiscalYear.RemoveRight(1);
        }


        return new BaseCommandResponse<ResultSet<InstallmentDto>>
        {
            Data = result
        };
    }
}
