using System.ComponentModel.DataAnnotations.Schema;

namespace RENNOTIA.Valtelix.Domain.Entities.Accounting.NoteDocumentAggregate
{
    /// <summary>
    /// An article (line) of a note document, a row of table NoteDetail. Code 0 is a new article.
    /// The note's number and fiscal year are set from the header when it is saved.
    /// </summary>
    [Table("NoteDetail")]
    public class NoteDocumentItem
    {
        public NoteDocumentItem(int index, long? detailAccountCode, long? costCenterAccountCode,
                                long? projectAccountCode, long? subsidiaryAccountCode, string? summary, decimal credit,
                                decimal debit, string? trackingCode, string? trackingDate, long? currencyTypeCode,
                                decimal currencyDebit, decimal currencyCredit, long? code = null)
        {
            Index = index;
            DetailAccountCode = detailAccountCode;
            CostCenterAccountCode = costCenterAccountCode;
            ProjectAccountCode = projectAccountCode;
            SubsidiaryAccountCode = subsidiaryAccountCode;
            Summary = summary;
            Credit = credit;
            Debit = debit;
            TrackingCode = trackingCode;
            TrackingDate = trackingDate;
            CurrencyTypeCode = currencyTypeCode;
            CurrencyDebit = currencyDebit;
            CurrencyCredit = currencyCredit;
            Code = code ?? 0;
        }

        public long Code { get; set; }
        public long NoteDocumentNumber { get; private set; }
        public short FiscalYear { get; private set; }
        public int Index { get; set; }
        public long? SubsidiaryAccountCode { get; set; }
        public long? DetailAccountCode { get; set; }
        public long? CostCenterAccountCode { get; set; }
        public long? ProjectAccountCode { get; set; }
        public string? Summary { get; set; }
        public decimal Debit { get; set; }
        public decimal Credit { get; set; }
        public string? TrackingCode { get; set; }
        public string? TrackingDate { get; set; }
        public long? CurrencyTypeCode { get; set; }
        public decimal CurrencyDebit { get; set; }
        public decimal CurrencyCredit { get; set; }

        public void SetDocumentNumber(long noteDocumentNumber, short fiscalYear)
        {
            NoteDocumentNumber = noteDocumentNumber;
            FiscalYear = fiscalYear;
        }
    }
}
