/*
 * Ways a POS invoice is settled; the default 0 names none.
 */
namespace RENNOTIA.Valtelix.Domain.Enums.Sale;

public enum PosInvoiceSettlementType
{
    Cash = 1,
    Cheque = 2,
    Pos = 3,
    Debit = 4
}
