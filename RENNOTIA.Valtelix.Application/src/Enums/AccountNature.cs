/*
 * None, Debit and Credit take the implicit values 0, 1 and 2.
 */
namespace RENNOTIA.Valtelix.Application.Enums;

public enum AccountNature
{
    None,
    Debit,
    Credit
}
