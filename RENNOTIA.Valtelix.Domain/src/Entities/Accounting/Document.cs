using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using RENNOTIA.Valtelix.Domain.Enums;
using Utils;

namespace RENNOTIA.Valtelix.Domain.Entities.Accounting
{
    /// <summary>
    /// An accounting document (سند حسابداری), a header in table TblSanad with its articles in
    /// TblDetail. Number and FiscalYear together identify it; CurrentNumber is the number it is
    /// stored under, so an update can renumber it. State follows DocumentState (1 note, 2 temp,
    /// 3 certain, 4 final).
    /// </summary>
    [Table("TblSanad")]
    public class Document
    {
        private readonly List<DocumentItem> _items = new();

        /// <summary>
        /// A new document; the registration date is now.
        /// </summary>
        public Document(SystemModule issuerSystem, short fiscalYear, long number, long dailyCode, long referenceCode,
                        DateTime date, string? summary, string? issuerUsername, short state, long type,
                        string? secondaryCode = null, long? branchCode = null)
        {
            IssuerSystem = issuerSystem;
            FiscalYear = fiscalYear;
            Number = number;
            CurrentNumber = number;
            DailyCode = dailyCode;
            ReferenceCode = referenceCode;
            Date = date;
            RegDate = DateTime.Now;
            Summary = summary;
            IssuerUsername = issuerUsername;
            State = state;
            Type = type;
            SecondaryCode = secondaryCode;
            BranchCode = branchCode;
        }

        /// <summary>
        /// An edit of the stored document currentNumber: only the header fields an edit may change
        /// and the articles.
        /// </summary>
        /// <summary>For reading a stored document (the log's before-and-after of an edit).</summary>
        private Document() { }

        public Document(long currentNumber, long number, long dailyCode, long referenceCode, DateTime date,
                        string? summary, short fiscalYear)
        {
            CurrentNumber = currentNumber;
            Number = number;
            DailyCode = dailyCode;
            ReferenceCode = referenceCode;
            Date = date;
            Summary = summary;
            FiscalYear = fiscalYear;
        }

        [Key, Column("Code")]
        public long Number { get; set; }
        [NotMapped]
        public long CurrentNumber { get; set; }
        [Key, Column("SalMali")]
        public short FiscalYear { get; set; }
        public long DailyCode { get; set; }
        [Column("AtfCode")]
        public long ReferenceCode { get; set; }
        [Column("FariiCode")]
        public string? SecondaryCode { get; set; }
        [Column("Doc_name")]
        public string? Summary { get; set; }
        [Column("Doc_DateM")]
        public DateTime Date { get; set; }
        [Column("Reg_DateM")]
        public DateTime RegDate { get; set; }
        /// <summary>
        /// The date as the user's calendar shows it, stored in Doc_Date.
        /// </summary>
        [Column("Doc_Date")]
        public string DateLocal => Date.GetSystemDate();
        [NotMapped]
        public short State { get; set; }
        /// <summary>
        /// Certain (Gatee) for a certain or final document.
        /// </summary>
        [Column("Gatee")]
        public bool IsCertain => State >= 3;
        [Column("CodeSanadType")]
        public long Type { get; set; }
        [Column("SaderKonandeh")]
        public string? IssuerUsername { get; set; }
        [Column("TaiidKonandeh")]
        public string? FinalizerUsername { get; set; }
        [Column("SystemSanad")]
        public SystemModule IssuerSystem { get; set; }
        [Column("CodeOwnerShobeh")]
        public long? BranchCode { get; set; }

        [NotMapped]
        public IReadOnlyList<DocumentItem> Items => _items;

        /// <summary>
        /// Adds an article; code is the stored article's code on an edit, and null or 0 for a new
        /// article.
        /// </summary>
        public void AddItem(int index, long? detailCode, long? costCenterCode, long? projectCode, long? subsidiaryCode,
                            string? summary, decimal credit, decimal debit, string? trackingCode, string? trackingDate,
                            long? currencyTypeCode, decimal currencyDebit, decimal currencyCredit,
                            string? referenceTable, string? referenceKey, long? code = null)
        {
            _items.Add(new DocumentItem(index, detailCode, costCenterCode, projectCode, subsidiaryCode, summary, credit,
                                        debit, trackingCode, trackingDate, currencyTypeCode, currencyDebit,
                                        currencyCredit, referenceTable, referenceKey, code));
        }
    }
}
