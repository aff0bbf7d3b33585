/*
 * Classifies wage factors into four kinds numbered 1 to 4; 0 names none.
 */
namespace RENNOTIA.Valtelix.Application.Enums.Salary.WageFactor
{
    public enum WageFactorType
    {
        Ruling = 1,    //حکمی
        Performance = 2,//عملکرد
        Computational = 3,//محاسباتی
        Status = 4 //وضعیتی
    }
}
