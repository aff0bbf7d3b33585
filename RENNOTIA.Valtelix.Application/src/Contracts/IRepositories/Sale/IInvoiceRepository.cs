/*
 * Declares the invoice data-access contract on top of IBaseInvoiceRepository. It covers paged
 * invoice and installment listings, installment action footers and customer-club sync reads. It
 * also covers the tax-payers side of an invoice: reading header, detail, returned-detail and
 * payment rows by serial, recording and clearing send errors, and storing tracking and tax ids.
 * Listing queries wrap rows in ResultSet, while the tax-payers reads return plain sequences.
 * Several tax-payers members are keyed by invoice serial plus fiscal year, some taking the year as
 * short and others as long.
 */
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Base;
using RENNOTIA.Valtelix.Application.DTOs.Sale.Installment;
using RENNOTIA.Valtelix.Application.DTOs.Sale.Invoice;
using RENNOTIA.Valtelix.Application.DTOs.Sale.TaxPayers;
using RENNOTIA.Valtelix.Application.DTOs.ZennenexClub.Sync.Invoice;
using RENNOTIA.Valtelix.Application.Enums.Sale.Invoice;
using RENNOTIA.Valtelix.Application.Enums.Sale.TaxPayers;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Sale;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.Sale
{
    public interface IInvoiceRepository : IBaseInvoiceRepository
    {
        /// <summary>
        /// Unlike GetAll below, this takes a nullable short fiscal year and no error-status or
        /// control flag, and wraps its rows in a ResultSet; fields defaults to "*".
        /// </summary>
        Task<ResultSet<InvoiceDto>> GetAll2(short? fiscalYear, SendStatus sendStatus, string filter, string sort, int pageNo,string fields="*");
        /// <summary>
        /// Every filter is optional, so a call with no arguments asks for page 0 of all
        /// installments; tracking dates are passed as strings, not DateTime values.
        /// </summary>
        Task<ResultSet<InstallmentDto>> GetAllInstallmentsAsync(long? serial = null
            , long? correspondentCode = null
            , bool? isSettled = null
            , string? fromTrackingDate = null
            , string? toTrackingDate = null
            , string? selectionCriteria = null
            , string? filter = null
            , string? sort = null
            , int pageNo = 0);

        /// <summary>
        /// Takes the filters of GetAllInstallmentsAsync without sort and page, plus an actionFooter
        /// string, and returns one InstallmentActionDto instead of rows; the first six arguments
        /// have no defaults, so they must be passed even when null.
        /// </summary>
        Task<InstallmentActionDto> GetAllInstallmentsActionAsync(string actionFooter
            , long? serial
            , long? correspondentCode
            , bool? isSettled
            , string? fromTrackingDate
            , string? toTrackingDate
            , string? selectionCriteria = null
            , string? filter = null);

        /// <summary>
        /// The treasury receipts that settled the installments of the given debit articles.
        /// </summary>
        Task<IEnumerable<InstallmentTrsDto>> GetInstallmentTrsAsync(IEnumerable<long> debitAccArticleCodes);

        /// <summary>
        /// The invoices of the fiscal year that are still to be sent to the customer club.
        /// </summary>
        Task<InvoiceSyncWrapper> GetAllSendableInvoices(short fiscalYear);

        /// <summary>
        /// Takes many serials at once, while the detail, returned-detail and payment reads below
        /// take one serial each, so a batch of N invoices needs one header call but N calls for
        /// each of those reads.
        /// </summary>
        Task<IEnumerable<TaxHeader>> GetTaxPayersInvoiceHeaderAsync(IEnumerable<long> serials);
        Task<IEnumerable<TaxDetail>> GetTaxPayersInvoiceDetailAsync(long serial);
        Task<IEnumerable<TaxDetail>> GetTaxPayersReturnedInvoiceDetailAsync(long serial);
        Task<IEnumerable<TaxPayment>> GetTaxPayersInvoicePaymentsAsync(long serial);

        /// <summary>
        /// The Xls variant has no onlyIsControled flag; its date range and optional certainty and
        /// send-state filters otherwise match GetTaxPayersUnRegisteredInvoiceAsync.
        /// </summary>
        Task<IEnumerable<SerialCertainedDto>> GetTaxPayersUnRegisteredInvoiceXlsAsync(DateTime? fromDate, DateTime? toDate
        , bool? isCertained = null, InvoiceSendState? sendState = null);

        Task<IEnumerable<SerialCertainedDto>> GetTaxPayersUnRegisteredInvoiceAsync(DateTime? fromDate, DateTime? toDate, bool? onlyIsControled = null
            , bool? isCertained = null, InvoiceSendState? sendState = null);

        /// <summary>
        /// Keys the error by a single number and allows a null description, whereas
        /// InsertTaxPayersError further down keys it by fiscal year and serial and requires the
        /// message.
        /// </summary>
        Task InsertTaxPayersErrorAsync(long number, string? errorDescription);
        Task UpdateTaxPayersTrackingIdAsync(long number, string? taxPayersTrackingId, string? taxId);

        /// <summary>
        /// Only sendState is required; the date, the control flag and the serial list default to
        /// null.
        /// </summary>
        Task<TaxPayersInvoicesSummaryDto> GetTaxPayersUnRegisteredInfoAsync(
            InvoiceSendState sendState, DateTime? toDate = null, bool? onlyIsControled = null, IEnumerable<long>? serials = null!);

        Task<string?> GetTaxPayersIdAsync(long invoiceSerial, short fiscalYear);
        Task<bool> HasLinkFiscalYearAsync(short fiscalYearCode);
        Task<bool> HasLinkShoppingCenterAsync(short shoppingCenterCode);
        /// <summary>
        /// Both this and the next method return the date as a nullable string, so callers parse it
        /// themselves and must handle null.
        /// </summary>
        Task<string?> GetMinDateTaxPayersError(long fiscalYear);
        Task<string?> GetTaxPayersValidLastInvoiceDate(long fiscalYear, bool isSent);
        Task InsertTaxPayersError(long fiscalYear, long invoiceSerial, string errorMessage);
        /// <summary>
        /// Returns a plain sequence, not a ResultSet like GetAll2; the fiscal year is a long here,
        /// and errorStatus and isTaxPayersControled narrow the rows further.
        /// </summary>
        Task<IEnumerable<InvoiceDetailedDto>> GetAll(long fiscalYear, SendStatus sendStatus,
            ErrorStatus errorStatus, bool isTaxPayersControled, string? filter, string? sort, int pageNo,string? fields="*");
        Task<IEnumerable<InvoiceHeader1Dto>> GetInvoiceHeaderByDate(long fiscalYear);
        Task DeleteTaxPayersError(long fiscalYear, long invoiceSerial);
        Task UpdateTaxInfoAsync(TaxInfo entity);
        Task DeleteTaxInfoBySerialAsync(IEnumerable<long> serials);
        /// <summary>
        /// Sets one tax type and template pair on the given serials within a single fiscal year.
        /// </summary>
        Task UpdateTaxTypeAndTemplateAsync(IEnumerable<long> invoiceSerials, short fiscalYear,int taxType, int taxTemplate);

        Task UpdateTaxIdAsync(long fiscalYear, long invoiceSerial, string taxId, string referencedTaxId);
        /// <summary>
        /// Scoped only by fiscal year, whereas DeleteTaxPayersError also names one invoice serial.
        /// </summary>
        Task ClearTaxPayersErrorsAsync(long fiscalYear);

        Task<TaxInfoDto> GetTaxInfoAsync(long invoiceSerial, short fiscalYear);
        Task<bool> IsSendToTaxPayersAsync(long invoiceSerial, short fiscalYear);
        Task<decimal> GetSumAmountAsync(DateTime fromDate, DateTime toDate);
    }
}
