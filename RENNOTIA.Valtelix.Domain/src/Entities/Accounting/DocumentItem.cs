/*
 * Maps an accounting article onto TblDetail through Column attributes, so property names differ
 * from the stored names; for example, Debit is stored in Badahkar and Credit in Bastankar. Callers
 * build an article with the full constructor. DocumentNumber and FiscalYear have private setters
 * and change only through SetDocumentNumber, while every other column is publicly settable.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace RENNOTIA.Valtelix.Domain.Entities.Accounting
{
    /// <summary>
    /// An article (line) of an accounting document, a row of table TblDetail. Code 0 is a new
    /// article. The document number and fiscal year are set from the header when it is saved.
    /// </summary>
    [Table("TblDetail")]
    public class DocumentItem
    {
        /// <summary>For reading a stored article (the log's before-and-after of an edit).</summary>
        private DocumentItem() { }

        /// <summary>
        /// Credit is taken before debit, the reverse of the property order below. For example,
        /// passing credit 0 and debit 500 gives Debit 500 and Credit 0, and swapping the two
        /// arguments swaps the sides of the entry.
        /// </summary>
        public DocumentItem(int index, long? detailAccountCode, long? costCenterAccountCode, long? projectAccountCode,
                            long? subsidiaryAccountCode, string? summary, decimal credit, decimal debit,
                            string? trackingCode, string? trackingDate, long? currencyTypeCode, decimal currencyDebit,
                            decimal currencyCredit, string? referenceTable, string? referenceKey, long? code = null)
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
            ReferenceTable = referenceTable;
            ReferenceKey = referenceKey;
            // code ?? 0 means that leaving the code out gives 0, while passing 17 keeps 17.
            Code = code ?? 0;
        }

        [Key]
        public long Code { get; set; }
        [Column("Sanad_No")]
        public long DocumentNumber { get; private set; }
        [Column("SalMali")]
        public short FiscalYear { get; private set; }
        /// <summary>
        /// Index is stored in Radif. The constructor takes it as given, with no check for
        /// duplicates within a document.
        /// </summary>
        [Column("Radif")]
        public int Index { get; set; }
        [Column("Moain_No")]
        public long? SubsidiaryAccountCode { get; set; }
        [Column("Hasab_No")]
        public long? DetailAccountCode { get; set; }
        [Column("MHazineh_No")]
        public long? CostCenterAccountCode { get; set; }
        [Column("Project_No")]
        public long? ProjectAccountCode { get; set; }
        [Column("Summery")]
        public string? Summary { get; set; }
        [Column("Badahkar")]
        public decimal Debit { get; set; }
        [Column("Bastankar")]
        public decimal Credit { get; set; }
        [Column("ChkNo")]
        public string? TrackingCode { get; set; }
        /// <summary>
        /// TrackingDate is kept as text, so this type does no date parsing or checking.
        /// </summary>
        [Column("ActiveDate")]
        public string? TrackingDate { get; set; }
        [Column("CodeArz")]
        public long? CurrencyTypeCode { get; set; }
        [Column("DebitCurrency")]
        public decimal CurrencyDebit { get; set; }
        [Column("CreditCurrency")]
        public decimal CurrencyCredit { get; set; }
        /// <summary>
        /// ReferenceTable and ReferenceKey are stored in the generic TempField1 and TempField2
        /// columns.
        /// </summary>
        [Column("TempField1")]
        public string? ReferenceTable { get; set; }
        [Column("TempField2")]
        public string? ReferenceKey { get; set; }

        /// <summary>
        /// Sets the number and the year together in one call; neither value is checked here.
        /// </summary>
        public void SetDocumentNumber(long documentNumber, short fiscalYear)
        {
            DocumentNumber = documentNumber;
            FiscalYear = fiscalYear;
        }
    }
}
