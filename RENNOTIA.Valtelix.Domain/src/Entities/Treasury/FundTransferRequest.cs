using System.ComponentModel.DataAnnotations.Schema;
using Utils;

namespace RENNOTIA.Valtelix.Domain.Entities.Treasury
{
    /// <summary>
    /// A request to move funds from one side (cash desk, bank account, correspondent or account)
    /// to another, table Trs_DarkhastEnteghal. The treasury document it produces is linked to it
    /// afterwards through the repository.
    /// </summary>
    [Table("Trs_DarkhastEnteghal")]
    public class FundTransferRequest
    {
        /// <summary>
        /// A null code becomes 0, which tells the repository to take the next free code.
        /// </summary>
        public FundTransferRequest(long? fromBankAccountCode, long? fromCashDeskCode, long? fromCorrespondentCode,
            long? fromSubsidiaryAccountCode, long? fromCostCenterAccountCode, long? fromProjectAccountCode,
            long? toCashDeskCode, long? toBankAccountCode, long? toCorrespondentCode,
            long? toSubsidiaryAccountCode, long? toCostCenterAccountCode, long? toProjectAccountCode,
            decimal fromAmount, decimal toAmount, string summary, DateTime date, decimal? currencyRate,
            decimal? commission, int issuerUserCode, long? code)
        {
            FromBankAccountCode = fromBankAccountCode;
            FromCashDeskCode = fromCashDeskCode;
            FromCorrespondentCode = fromCorrespondentCode;
            FromSubsidiaryAccountCode = fromSubsidiaryAccountCode;
            FromCostCenterAccountCode = fromCostCenterAccountCode;
            FromProjectAccountCode = fromProjectAccountCode;
            ToCashDeskCode = toCashDeskCode;
            ToBankAccountCode = toBankAccountCode;
            ToCorrespondentCode = toCorrespondentCode;
            ToSubsidiaryAccountCode = toSubsidiaryAccountCode;
            ToCostCenterAccountCode = toCostCenterAccountCode;
            ToProjectAccountCode = toProjectAccountCode;
            FromAmount = fromAmount;
            ToAmount = toAmount;
            Summary = summary;
            Date = date;
            CurrencyRate = currencyRate;
            Commission = commission;
            IssuerUserCode = issuerUserCode;
            Code = code ?? 0;
        }

        public long Code { get; set; }
        public long? FromCashDeskCode { get; set; }
        public long? FromBankAccountCode { get; set; }
        public long? FromCorrespondentCode { get; set; }
        public long? FromSubsidiaryAccountCode { get; set; }
        public long? FromCostCenterAccountCode { get; set; }
        public long? FromProjectAccountCode { get; set; }
        public long? ToCashDeskCode { get; set; }
        public long? ToBankAccountCode { get; set; }
        public long? ToCorrespondentCode { get; set; }
        public long? ToSubsidiaryAccountCode { get; set; }
        public long? ToCostCenterAccountCode { get; set; }
        public long? ToProjectAccountCode { get; set; }
        public decimal FromAmount { get; set; }
        public decimal ToAmount { get; set; }
        public string Summary { get; set; }
        public DateTime Date { get; set; }

        /// <summary>
        /// The request date as the local (system calendar) date string, stored beside Date.
        /// </summary>
        public string DateFa => Date.GetSystemDate();
        public decimal? CurrencyRate { get; set; }
        public decimal? Commission { get; set; }
        public int IssuerUserCode { get; set; }
    }
}
