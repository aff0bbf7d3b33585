/*
 * Incoming cheque leg of a receipt item command. It is recorded against a cash desk code rather
 * than a bank account. It holds the cheque's Number and SayadId as strings, along with an optional
 * Date, BankName and PhoneNo text, and a ChequeType.
 */
using System;
using RENNOTIA.Valtelix.Application.Enums.Treasury;

namespace RENNOTIA.Valtelix.Application.DTOs.Treasury.Receipt;

public class ReceiptItemChequeCommandDto
{
    public long ToCashDeskCode { get; set; }

    public long FromCorrespondentCode { get; set; }

    public long FromSubsidiaryAccountCode { get; set; }

    public long? FromCostCenterAccountCode { get; set; }

    public long? FromProjectAccountCode { get; set; }

    public string Number { get; set; }

    public string SayadId { get; set; }

    public DateTime? Date { get; set; }

    public string BankName { get; set; }

    public string PhoneNo { get; set; }

    public ChequeType Type { get; set; }
}
