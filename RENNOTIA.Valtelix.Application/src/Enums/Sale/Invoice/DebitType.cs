/*
 * Two debit kinds numbered 1 and 2; the default 0 names neither.
 */
namespace RENNOTIA.Valtelix.Application.Enums.Sale.Invoice
{
    public enum DebitType
    {
        Part = 1,

        Debit = 2,
    }
}
