/*
 * Carries one cash desk as it is read back: its code and name, the optional detail account and its
 * group, the currency, and the subsidiary accounts tied to cheques, bounced cheques, cash and
 * guarantees, each code paired with its name.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Treasury.CashDesk
{
    public class CashDeskDto
    {
        public long Code { get; set; }
        public string Name { get; set; } = null!;
        public long? DetailAccountCode { get; set; }
        public string? DetailAccountName { get; set; }
        public long? DetailAccountGroupCode { get; set; }
        public string? DetailAccountGroupName { get; set; }
        public long CurrencyTypeCode { get; set; }
        public string? CurrencyTypeName { get; set; }
        public long? DetailAccountId { get; set; }
        public string? Summary { get; set; }
        public bool IsActive { get; set; }
        /// <summary>
        /// The cheque and cash subsidiary codes are non-nullable, unlike the bounced-cheque and
        /// guarantee codes, so an unset one reads as 0 rather than null.
        /// </summary>
        public long ChequeSubsidiaryAccountCode { get; set; }
        public string? ChequeSubsidiaryAccountName { get; set; }
        public long? BouncedChequeSubsidiaryAccountCode { get; set; }
        public string? BouncedChequeSubsidiaryAccountName { get; set; }
        public long CashSubsidiaryAccountCode { get; set; }
        public string? CashSubsidiaryAccountName { get; set; }
        public long? GuaranteeSubsidiaryAccountCode { get; set; }
        public string? GuaranteeSubsidiaryAccountName { get; set; }
        public bool IsAllUserCredit { get; set; }
        public int? TypeCode { get; set; }
    }
}
