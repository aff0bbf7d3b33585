using System.ComponentModel.DataAnnotations.Schema;
using RENNOTIA.Valtelix.Domain.Dtos.Treasury;
using RENNOTIA.Valtelix.Domain.Enums.Treasury;
using RENNOTIA.Valtelix.Domain.ValueObjects;

namespace RENNOTIA.Valtelix.Domain.Entities.Treasury.DocumentAggregate
{
    /// <summary>
    /// A treasury document, table Trs_SanadS, with its lines in Trs_Rizsanad. Each operation adds
    /// two lines: the side money leaves (From) and the side it reaches (To), the second linked to
    /// the first through LinkCode. The From line leads, but in a payment and in the paid cheques'
    /// operations the To line (the payee's side) leads, as the payment's edit form and the
    /// accounting lines read them. A serial or number of zero tells the repository to take the
    /// next free one. AccDocumentNumber is the accounting voucher issued for it, if any.
    /// </summary>
    [Table("Trs_SanadS")]
    public class TreasuryDocument
    {
        private readonly List<TreasuryDocumentItem> _items = new();

        public TreasuryDocument(DateTime date, short fiscalYear, string summary, int issuerUserCode,
            long? serial = null, long? number = null, long? accDocumentNumber = null, short? type = null,
            byte? subSystem = null)
        {
            Date = date;
            FiscalYear = fiscalYear;
            Summary = summary;
            IssuerUserCode = issuerUserCode;
            Serial = serial ?? 0;
            Number = number ?? 0;
            AccDocumentNumber = accDocumentNumber;
            Type = type;
            SubSystem = subSystem;
        }

        public long Serial { get; set; }
        public long Number { get; set; }
        public DateTime Date { get; set; }
        public short FiscalYear { get; set; }
        public string Summary { get; set; }
        public int IssuerUserCode { get; set; }
        public long? AccDocumentNumber { get; set; }
        public short? Type { get; set; }

        /// <summary>
        /// The shop subsystem the document comes from, if any.
        /// </summary>
        public byte? SubSystem { get; set; }
        public IEnumerable<TreasuryDocumentItem> Items => _items;

        /// <summary>
        /// The operations whose To line leads: the payment and the paid cheques' operations.
        /// </summary>
        public static readonly TrsOperationType[] ToLeadOperations =
        [
            TrsOperationType.Payment, TrsOperationType.PaymentChequeCashDeclaration,
            TrsOperationType.PaymentChequeCanceled, TrsOperationType.PaymentChequeToOwner
        ];

        /// <summary>
        /// Adds one operation as two linked lines, the leading line first and the other linked to
        /// it. The To line carries the commission. code is the stored code of the leading line when
        /// an existing operation is rewritten; zero or less (a new operation) gives both lines
        /// temporary negative codes, unique in this document, until the repository stores them.
        /// </summary>
        public void AddItem(TrsOperationType trsOperationType, AssignorDto from, AssignorDto to, string summary,
            decimal amount, Currency currency, decimal? commission, long? baseCode, string trackingCode,
            ChequeInDto chequeIn, ChequeOutDto chequeOut, long? code, string trackingDate, short? cashFlowCode)
        {
            var tracking = new Tracking(trackingCode, trackingDate);
            var toLeads = ToLeadOperations.Contains(trsOperationType);

            var leadItem = new TreasuryDocumentItem(code > 0 ? code.Value : NextTemporaryCode(), null,
                trsOperationType, toLeads ? to : from, summary, amount, currency, toLeads ? commission ?? 0 : 0,
                baseCode, tracking, chequeIn, chequeOut, cashFlowCode);
            _items.Add(leadItem);

            var linkedItem = new TreasuryDocumentItem(NextTemporaryCode(), leadItem.Code, trsOperationType,
                toLeads ? from : to, summary, amount, currency, toLeads ? 0 : commission ?? 0, baseCode, tracking,
                chequeIn, chequeOut, cashFlowCode);
            _items.Add(linkedItem);
        }

        private long NextTemporaryCode()
        {
            var lowest = _items.Count == 0 ? 0 : _items.Min(x => x.Code);
            return Math.Min(lowest, 0) - 1;
        }
    }
}
