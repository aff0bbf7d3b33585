using System.ComponentModel.DataAnnotations.Schema;
using RENNOTIA.Valtelix.Domain.ValueObjects;

namespace RENNOTIA.Valtelix.Domain.Entities.Treasury.CapitalDocumentAggregate
{
    /// <summary>
    /// A capital (fund) document of one capitalist, table KHZ_SanadTankhah, with its lines in
    /// Khz_Riz_SanadTankhah. A serial or number of zero tells the repository to take the next
    /// free one. A new document starts unconfirmed.
    /// </summary>
    [Table("KHZ_SanadTankhah")]
    public class CapitalDocument
    {
        private readonly List<CapitalDocumentItem> _items = new();

        public CapitalDocument(long capitalistCode, DateTime date, string summary, short fiscalYear, int issuerUserCode,
            long? serial = null, long? number = null)
        {
            CapitalistCode = capitalistCode;
            Date = date;
            Summary = summary;
            FiscalYear = fiscalYear;
            IssuerUserCode = issuerUserCode;
            Serial = serial ?? 0;
            Number = number ?? 0;
        }

        public long Serial { get; set; }
        public long Number { get; set; }
        public long CapitalistCode { get; set; }
        public DateTime Date { get; set; }
        public string Summary { get; set; }
        public short FiscalYear { get; set; }
        public int IssuerUserCode { get; set; }
        public bool IsConfirmed { get; set; }
        public IEnumerable<CapitalDocumentItem> Items => _items;

        /// <summary>
        /// Adds a line after the existing ones; its Index is the next row number, from 1. A null
        /// code (a new line) becomes 0. The account may be left null when only amounts are written.
        /// </summary>
        public void AddItem(long amount, string summary, string trackingCode, DateTime? trackingDate,
            Account account = null, long? code = null)
        {
            _items.Add(new CapitalDocumentItem(_items.Count + 1, amount, summary, trackingCode, trackingDate,
                account, code ?? 0));
        }
    }
}
