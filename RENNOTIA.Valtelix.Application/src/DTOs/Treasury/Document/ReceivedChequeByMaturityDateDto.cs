using RENNOTIA.Valtelix.Application.DTOs.Treasury.Cheque;

namespace RENNOTIA.Valtelix.Application.DTOs.Treasury.Document
{
    /// <summary>
    /// A received cheque falling due on a given date: the short received-cheque view, with the
    /// counterparty's mobile number and email for reminding them.
    /// </summary>
    public class ReceivedChequeByMaturityDateDto : ChequeInLiteDto
    {
    }
}
