/*
 * Counterpart of ReceiptItemChequeCommandDto that pairs each account code with a name string and
 * adds DateLocal beside the nullable Date. BankName and PhoneNo are free strings, not codes, so
 * they have no paired name.
 */
using System;
using RENNOTIA.Valtelix.Application.Enums.Treasury;

namespace RENNOTIA.Valtelix.Application.DTOs.Treasury.Receipt;

public class ReceiptItemChequeDto
{
    public long ToCashDeskCode { get; set; }

    public string ToCashDeskName { get; set; }

    public long FromCorrespondentCode { get; set; }

    public string FromCorrespondentName { get; set; }

    public long FromSubsidiaryAccountCode { get; set; }

    public string FromSubsidiaryAccountName { get; set; }

    public long? FromCostCenterAccountCode { get; set; }

    public string FromCostCenterAccountName { get; set; }

    public long? FromProjectAccountCode { get; set; }

    public string FromProjectAccountName { get; set; }
    
    public string Number { get; set; }

    public string SayadId { get; set; }

    public DateTime? Date { get; set; }
    
    /// <summary>
    /// Independent of Date: the class neither derives this from Date nor checks that the two match.
    /// </summary>
    public string DateLocal { get; set; }

    public string BankName { get; set; }

    public string PhoneNo { get; set; }

    public ChequeType Type { get; set; }
}
