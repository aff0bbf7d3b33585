/*
 * Returns a filtered, sorted and paged list of sale installments. It passes the query's invoice,
 * correspondent, settlement-state, tracking-date and selection filters to the invoice repository.
 * It then adjusts each row before returning it.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Sale.Installment;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Sale.Installment.Queries;

/// <summary>
/// FilterModel supplies the Filter, Sort and PageNo values passed to the repository.
/// </summary>
public class GetAllInstallmentQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<InstallmentDto>>>
{
    public long? InvoiceSerial { get; set; }
    public long? CorrespondentCode { get; set; }
    public bool? IsSettle { get; set; }
    public string? FromTrackingDate { get; set; }
    public string? ToTrackingDate { get; set; }
    /// <summary>
    /// A comma-joined list of debit article codes, the same form the settlement handlers build.
    /// </summary>
    public string? SelectionCriteria { get; set; }
}

internal sealed class GetAllInstallmentQueryHandler(IUnitOfWorkContext unitOfWorkContext) : IRequestHandler<GetAllInstallmentQuery, BaseCommandResponse<ResultSet<InstallmentDto>>>
{
    public async Task<BaseCommandResponse<ResultSet<InstallmentDto>>> Handle(GetAllInstallmentQuery request, CancellationToken cancellationToken)
    {
        var outPut = await unitOfWorkContext.GetUnitOfWork().InvoiceRepository.GetAllInstallmentsAsync(request.InvoiceSerial,
            request.CorrespondentCode,
            request.IsSettle,
            request.FromTrackingDate,
            request.ToTrackingDate,
            request.SelectionCriteria,
            request.Filter,
            request.Sort,
            request.PageNo);

        foreach (var item in outPut.Result)
        {
            // Fills the local display date from the stored invoice date through GetSystemDate.
            item.InvoiceDateLocal = item.InvoiceDate.GetSystemDate();
            // RemoveRight(1) trims the right end of the concatenated serial and fiscal-year
            // strings, which the settlement handlers later split on commas.
            item.SettlementTrsDocumentSerials = item.SettlementTrsDocumentSerials.RemoveRight(1);
            item.SettlementFiscalYear = item.SettlementFiscalYear.RemoveRight(1);
        }

        return new()
        {
            Data = outPut
        };
    }
}
