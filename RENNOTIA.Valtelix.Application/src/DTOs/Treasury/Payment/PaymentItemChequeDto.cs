/*
 * Counterpart of PaymentItemChequeCommandDto that pairs each account code with a name string and
 * adds DateLocal beside the nullable Date. Number and SayadId stay strings, so leading zeros and
 * non-digit characters are kept exactly as given.
 */
using System;
using RENNOTIA.Valtelix.Application.Enums.Treasury;

namespace RENNOTIA.Valtelix.Application.DTOs.Treasury.Payment;

public class PaymentItemChequeDto
{
    public long FromChequeBookCode { get; set; }

    public string FromChequeBookName { get; set; }

    public long ToCorrespondentCode { get; set; }

    public string ToCorrespondentName { get; set; }

    public long ToSubsidiaryAccountCode { get; set; }

    public string ToSubsidiaryAccountName { get; set; }

    public long? ToCostCenterAccountCode { get; set; }

    public string ToCostCenterAccountName { get; set; }

    public long? ToProjectAccountCode { get; set; }

    public string ToProjectAccountName { get; set; }

    public string Number { get; set; }

    public string SayadId { get; set; }

    public DateTime? Date { get; set; }

    /// <summary>
    /// This string is separate from Date, and nothing here keeps the two consistent.
    /// </summary>
    public string DateLocal { get; set; }

    public ChequeType Type { get; set; }
}
