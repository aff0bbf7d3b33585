/*
 * Cheque leg of a payment item command, drawn from a cheque book code. It holds the cheque's
 * Number and SayadId as strings, along with an optional Date and a ChequeType.
 */
using System;
using RENNOTIA.Valtelix.Application.Enums.Treasury;

namespace RENNOTIA.Valtelix.Application.DTOs.Treasury.Payment;

public class PaymentItemChequeCommandDto
{
    public long FromChequeBookCode { get; set; }

    public long ToCorrespondentCode { get; set; }

    public long ToSubsidiaryAccountCode { get; set; }

    public long? ToCostCenterAccountCode { get; set; }

    public long? ToProjectAccountCode { get; set; }
    
    public string Number { get; set; }

    public string SayadId { get; set; }

    /// <summary>
    /// Nullable, so the cheque date may be left out entirely.
    /// </summary>
    public DateTime? Date { get; set; }

    public ChequeType Type { get; set; }
}
