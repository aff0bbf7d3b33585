/*
 * Describes one account row of a turnover report, carrying amounts both in base terms and in one
 * foreign currency. The detail, cost center and project levels are nullable, so a row can stop at
 * the subsidiary level. The subsidiary, ledger and group codes are always present and are zero by
 * default. Currency-prefixed amounts sit beside the plain ones, together with the currency code,
 * name, decimal count and rate.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Accounting.Account;

public sealed class AccountTurnoverByCurrencyDto
{
     public long? DetailAccountCode { get; set; }
        public long? DetailAccountId { get; set; }
        public string DetailAccountName { get; set; }
        public long? CostCenterAccountCode { get; set; }
        public long? CostCenterAccountId { get; set; }
        public string CostCenterAccountName { get; set; }
        public long? ProjectAccountCode { get; set; }
        public long? ProjectAccountId { get; set; }
        public string ProjectAccountName { get; set; }
        public long SubsidiaryAccountCode { get; set; }
        public string SubsidiaryAccountName { get; set; }
        /// <summary>
        /// Kept as a raw byte; its values are not named here.
        /// </summary>
        public byte SubsidiaryAccountBalanceType { get; set; }
        public long LedgerAccountCode { get; set; }
        public string LedgerAccountName { get; set; }
        public long GroupAccountCode { get; set; }
        public string GroupAccountName { get; set; }
        public decimal DebitBalance { get; set; }
        public decimal CreditBalance { get; set; }
        public decimal DebitTurnover { get; set; }
        public decimal CreditTurnover { get; set; }


        public decimal CurrencyDebitBalance { get; set; }
        public decimal CurrencyCreditBalance { get; set; }
        public decimal CurrencyDebitTurnover { get; set; }
        public decimal CurrencyCreditTurnover { get; set; }
        public long CurrencyTypeCode { get; set; }
        public string CurrencyTypeName { get; set; }
        public int CurrencyTypeDecimalCount { get; set; }
        public decimal CurrencyRate { get; set; }

        /// <summary>
        /// Summary, Index and the tracking fields have no counterpart in AccountTurnoverDto.
        /// </summary>
        public string Summary { get; set; }
        public int Index { get; set; }
        public string TrackingDate { get; set; }
        public string TrackingCode { get; set; }
}
