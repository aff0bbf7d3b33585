/*
 * Numbers the business subsystems explicitly from 1, so the default value zero matches no member.
 */
namespace RENNOTIA.Valtelix.Domain.Enums
{
    public enum SubSystem
    {
        Accounting = 1,
        Treasury = 2,
        WareHous = 3,
        Salary = 4,
        Sale = 5,
        Production = 6
    }
}
