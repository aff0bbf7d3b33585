/*
 * Cheque book list row built on CodeNameModel, adding the bank's code and name and the FromNumber
 * to ToNumber range.
 */
using RENNOTIA.Valtelix.Application.Models;

namespace RENNOTIA.Valtelix.Application.DTOs.Treasury.ChequeBook;

public sealed class ChequeBookItemsDto : CodeNameModel
{
    public long BankCode { get; set; }
    public string BankName { get; set; } = null!;
    public long FromNumber { get; set; }
    public long ToNumber { get; set; }
}
