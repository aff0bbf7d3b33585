/*
 * Four cheque kinds numbered 1 to 4; the default 0 names none.
 */
namespace RENNOTIA.Valtelix.Application.Enums.Treasury
{
    public enum ChequeType
    {
        Normal = 1,

        Guarantee = 2,

        Opening = 3,

        Refund = 4
    }
}
