/*
 * Debit is 1 and Credit 2, the same numbers AccountNature uses.
 */
namespace RENNOTIA.Valtelix.Application.Enums.Accounting;

public enum DebitCreditType
{
    Debit= 1,

    Credit = 2
}
