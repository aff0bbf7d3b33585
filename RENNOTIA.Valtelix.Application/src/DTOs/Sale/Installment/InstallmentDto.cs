/*
 * Describes one installment with its tracking data, the invoice and correspondent it belongs to,
 * its settlement progress, its document type and the Acc detail, cost center and project codes.
 * DocumentTypeStateInOut and DebitType use enums from the Enums namespaces imported above, and
 * DebitTypeName is held separately as text.
 */
using RENNOTIA.Valtelix.Application.Enums.Sale.DocumentType;
using RENNOTIA.Valtelix.Application.Enums.Sale.Invoice;

namespace RENNOTIA.Valtelix.Application.DTOs.Sale.Installment;

public class InstallmentDto
{
    public decimal Amount { get; set; }
    public string TrackingDateLocal { get; set; }
    public string TrackingCode { get; set; }

    public long InvoiceSerial { get; set; }
    public DateTime InvoiceDate { get; set; }
    public string InvoiceDateLocal { get; set; }

    public long CorrespondentCode { get; set; }
    public string CorrespondentName { get; set; }
    public string CorrespondentDesc { get; set; }

    public long AccArticleCode { get; set; }
    /// <summary>
    /// Settlement serials and the settlement fiscal year are strings, unlike the numeric FiscalYear
    /// and InvoiceSerial, so no number format is enforced on them.
    /// </summary>
    public string SettlementTrsDocumentSerials { get; set; }
    public string SettlementFiscalYear { get; set; }
    public decimal SettledAmount { get; set; }
    public decimal RemainedAmount { get; set; }

    public short FiscalYear { get; set; }
    public int DocumentTypeCode { get; set; }
    public string DocumentTypeName { get; set; }
    public StateInOut DocumentTypeStateInOut { get; set; }
    public DebitType DebitType { get; set; }
    public string DebitTypeName { get; set; }

    public long? AccDetailAccountCode { get; set; }
    public long? AccCostCenterAccountCode { get; set; }
    public long? AccProjectAccountCode { get; set; }

    public long? MarketerCode { get; set; }
    public string MarketerName { get; set; }
}
