using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using RENNOTIA.Valtelix.Domain.Enums;
using Utils;

namespace RENNOTIA.Valtelix.Domain.Entities.Accounting.NoteDocumentAggregate
{
    /// <summary>
    /// A note (یادداشت) accounting document, a header in table NoteSanad with its articles in
    /// NoteDetail. Notes are issued by accounting. CurrentNumber is the number it is stored under,
    /// so an update can renumber it.
    /// </summary>
    [Table("NoteSanad")]
    public class NoteDocument
    {
        private readonly List<NoteDocumentItem> _items = new();

        /// <summary>For reading a stored note (the log's before-image of a delete or an edit).</summary>
        private NoteDocument() { }

        /// <summary>
        /// currentNumber is given on an edit; a new note is stored under its own number. type is an
        /// AccDocumentType value, Normal (1) unless given.
        /// </summary>
        public NoteDocument(short fiscalYear, long number, long dailyCode, long referenceCode, DateTime date,
                            string? summary, string? issuerUsername, long? currentNumber = null, int type = 1)
        {
            FiscalYear = fiscalYear;
            Number = number;
            CurrentNumber = currentNumber ?? number;
            DailyCode = dailyCode;
            ReferenceCode = referenceCode;
            Date = date;
            RegDate = DateTime.Now;
            Summary = summary;
            IssuerUsername = issuerUsername;
            Type = type;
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
        [Column("CodeSanadType")]
        public int Type { get; set; }
        [Column("SaderKonandeh")]
        public string? IssuerUsername { get; set; }
        [Column("SystemSanad")]
        public SystemModule IssuerSystem { get; set; } = SystemModule.Accounting;
        [Column("CodeOwnerShobeh")]
        public long? BranchCode { get; set; }

        [NotMapped]
        public IReadOnlyList<NoteDocumentItem> Items => _items;

        /// <summary>
        /// Adds an article; code is the stored article's code on an edit, and null or 0 for a new
        /// article.
        /// </summary>
        public void AddItem(int index, long? detailCode, long? costCenterCode, long? projectCode, long? subsidiaryCode,
                            string? summary, decimal credit, decimal debit, string? trackingCode, string? trackingDate,
                            long? currencyTypeCode, decimal currencyDebit, decimal currencyCredit, long? code = null)
        {
            _items.Add(new NoteDocumentItem(index, detailCode, costCenterCode, projectCode, subsidiaryCode, summary,
                                            credit, debit, trackingCode, trackingDate, currencyTypeCode, currencyDebit,
                                            currencyCredit, code));
        }
    }
}
