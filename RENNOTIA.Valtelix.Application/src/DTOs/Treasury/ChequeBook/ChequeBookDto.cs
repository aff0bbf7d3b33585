/*
 * Read view of a cheque book: code, name, bank, print form with its display name, the FromNumber
 * to ToNumber range, summary and currency code.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Treasury.ChequeBook
{
    public class ChequeBookDto
    {
        public long Code { get; set; }
        public string Name { get; set; } = null!;
        public long BankCode { get; set; }
        public string? BankName { get; set; }
        public string PrintForm { get; set; } = null!;
        public string PrintFormName { get; set; } = null!;
        public long FromNumber { get; set; }
        public long ToNumber { get; set; }
        public string? Summary { get; set; }
        public long CurrencyCode { get; set; }
    }
}
