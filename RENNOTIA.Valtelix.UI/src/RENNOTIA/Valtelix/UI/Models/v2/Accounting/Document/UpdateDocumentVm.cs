/*
 * Carries the data for updating an accounting document: header fields, the document's current
 * number and state, item rows with debit, credit, account and currency values, and attachments.
 */
namespace RENNOTIA.Valtelix.UI.Models.v2.Accounting.Document;
using Application.Enums.Accounting;
using General.Attachment;


/// <summary>
/// Every field except Index and SubsidiaryAccountCode is nullable; those two default to zero when
/// unset.
/// </summary>
public sealed class DocumentItemVm
{
    public int Index { get; set; }
    public string? Summary { get; set; }
    public decimal? Debit { get; set; }
    public decimal? Credit { get; set; }
    public long? DetailAccountId { get; set; }
    public long? CostCenterAccountId { get; set; }
    public long? ProjectAccountId { get; set; }
    public long SubsidiaryAccountCode { get; set; }
    public string? TrackingCode { get; set; }
    public string? TrackingDate { get; set; }
    public decimal? CurrencyDebit { get; set; }
    public decimal? CurrencyCredit { get; set; }
    public long? CurrencyTypeCode { get; set; }
    public decimal? CurrencyRate { get; set; }
    public long? Code { get; set; }
}

public sealed class UpdateDocumentVm
{
    public long? Number { get; set; }
    public short? FiscalYear { get; set; }
    public long? DailyCode { get; set; }
    public long? ReferenceCode { get; set; }
    public string? DateLocal { get; set; }
    public bool IsNote { get; set; } = false;
    public string? Summary { get; set; }

    /// <summary>
    /// CurrentNumber defaults to zero and CurrentState to the DocumentState value zero when unset.
    /// </summary>
    public long CurrentNumber { get; set; }
    public DocumentState CurrentState { get; set; }

    /// <summary>
    /// Items and Attachments have no initializer, so each is null until assigned.
    /// </summary>
    public IEnumerable<DocumentItemVm> Items { get; set; }
    public IEnumerable<UpdateAttachmentVm> Attachments { get; set; }
}
