/*
 * Two genders numbered from 1, so the default 0 names neither.
 */
namespace RENNOTIA.Valtelix.Application.Enums.Salary
{
    public enum Gender
    {
        Female = 1,
        Male = 2,
    }
}
