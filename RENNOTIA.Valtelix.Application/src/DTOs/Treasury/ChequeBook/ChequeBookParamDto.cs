/*
 * Input for a cheque book: name, bank code, print form, number range and summary. It has no code
 * and no currency, unlike ChequeBookDto.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Treasury.ChequeBook
{
    public class ChequeBookParamDto
    {
        public string Name { get; set; } = null!;
        public long BankCode { get; set; }
        public string PrintForm { get; set; } = null!;
        public long FromNumber { get; set; }
        public long ToNumber { get; set; }
        public string? Summary { get; set; }
    }
}
