/*
 * Cheque direction, In as 1 and Out as 2, so 0 names neither.
 */
namespace RENNOTIA.Valtelix.Application.Enums.Treasury
{
    public enum ChequeInOut
    {
        In = 1,

        Out = 2
    }
}
