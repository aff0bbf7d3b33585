/*
 * Pairs an Amount with the cheque's own ChequeAmount for a cheque action.
 */
using RENNOTIA.Valtelix.Domain.Enums.Treasury;

namespace RENNOTIA.Valtelix.Application.DTOs.Treasury.Cheque
{
    public class ChequeActionDto
    {
        public decimal Amount { get; set; }
        public decimal ChequeAmount { get; set; }
    }
}
