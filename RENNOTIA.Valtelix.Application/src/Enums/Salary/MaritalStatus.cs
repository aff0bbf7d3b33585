/*
 * Two marital states numbered from 1; the default 0 names neither.
 */
namespace RENNOTIA.Valtelix.Application.Enums.Salary
{
    public enum MaritalStatus
    {
        Single=1,
        Married=2
    }
}
