/*
 * Maps a note article onto NoteDetail using the same column names as the accounting article, such
 * as Sanad_No, Radif, Badahkar and Bastankar, but without reference columns. It is built through
 * the full constructor. Its note number and fiscal year change only through SetDocumentNumber,
 * because their setters are private.
 */
using System.ComponentModel.DataAnnotations;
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
        /// <summary>For reading a stored article (the log's before-image of a delete or an edit).</summary>
        private NoteDocumentItem() { }

        /// <summary>
        /// Credit precedes debit among the arguments, the reverse of the property order. For
        /// example, credit 0 and debit 250 give Debit 250 and Credit 0, and swapped arguments swap
        /// the sides.
        /// </summary>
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
            // code ?? 0 means an omitted code yields 0, while passing 9 keeps 9.
            Code = code ?? 0;
        }

        [Key]
        public long Code { get; set; }
        /// <summary>
        /// Named NoteDocumentNumber here, but stored in the same Sanad_No column name as
        /// DocumentItem.DocumentNumber.
        /// </summary>
        [Column("Sanad_No")]
        public long NoteDocumentNumber { get; private set; }
        [Column("SalMali")]
        public short FiscalYear { get; private set; }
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
        /// <summary>
        /// Debit and Credit are decimals, so both sides keep fractional amounts exactly.
        /// </summary>
        [Column("Badahkar")]
        public decimal Debit { get; set; }
        [Column("Bastankar")]
        public decimal Credit { get; set; }
        [Column("ChkNo")]
        public string? TrackingCode { get; set; }
        /// <summary>
        /// The date is text, so no parsing or range check takes place in this type.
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
        /// Sets both values in one call without checking them.
        /// </summary>
        public void SetDocumentNumber(long noteDocumentNumber, short fiscalYear)
        {
            NoteDocumentNumber = noteDocumentNumber;
            FiscalYear = fiscalYear;
        }
    }
}
