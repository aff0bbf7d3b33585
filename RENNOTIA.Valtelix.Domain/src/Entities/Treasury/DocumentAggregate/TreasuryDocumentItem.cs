using System.ComponentModel.DataAnnotations.Schema;
using RENNOTIA.Valtelix.Domain.Dtos.Treasury;
using RENNOTIA.Valtelix.Domain.Enums.Treasury;
using RENNOTIA.Valtelix.Domain.ValueObjects;

namespace RENNOTIA.Valtelix.Domain.Entities.Treasury.DocumentAggregate
{
    /// <summary>
    /// One line of a treasury document, table Trs_Rizsanad: one side of an operation with the
    /// ledger accounts it posts to. LinkCode is null on the operation's leading line and holds the
    /// leading line's code on the other (TreasuryDocument.AddItem says which side leads).
    /// CurrencyAmount is the amount in the line's currency; BaseAmount is the same amount at the
    /// line's rate in the base currency (a missing rate counts as 1).
    /// </summary>
    [Table("Trs_Rizsanad")]
    public class TreasuryDocumentItem
    {
        public TreasuryDocumentItem(long code, long? linkCode, TrsOperationType trsOperationType, AssignorDto assignor,
            string summary, decimal amount, Currency currency, decimal commission, long? baseCode, Tracking tracking,
            ChequeInDto chequeIn, ChequeOutDto chequeOut, short? cashFlowCode)
        {
            Code = code;
            LinkCode = linkCode;
            TrsOperationType = (short)trsOperationType;
            AssignorType = assignor?.Type ?? Enums.Treasury.AssignorType.None;
            AssignorCode = assignor?.Code;
            AssignorName = assignor?.Name;
            Account = new Account(assignor?.SubsidiaryCode, assignor?.DetailCode, assignor?.CostCenterCode,
                assignor?.ProjectCode);
            Summary = summary;
            CurrencyAmount = amount;
            Currency = currency;
            BaseAmount = amount * (currency?.Rate ?? 1);
            Commission = commission;
            BaseCode = baseCode;
            Tracking = tracking;
            ChequeIn = chequeIn;
            ChequeOut = chequeOut;
            CashFlowCode = cashFlowCode;
        }

        public long Code { get; set; }
        public long? LinkCode { get; set; }
        public short TrsOperationType { get; set; }
        public AssignorType AssignorType { get; set; }
        public long? AssignorCode { get; set; }
        public string AssignorName { get; set; }
        public Account Account { get; set; }
        public string Summary { get; set; }
        public decimal CurrencyAmount { get; set; }
        public decimal BaseAmount { get; set; }
        public Currency Currency { get; set; }
        public decimal Commission { get; set; }

        /// <summary>
        /// The line this one is based on, if any.
        /// </summary>
        public long? BaseCode { get; set; }
        public Tracking Tracking { get; set; }
        public ChequeInDto ChequeIn { get; set; }
        public ChequeOutDto ChequeOut { get; set; }
        public short? CashFlowCode { get; set; }
    }
}
