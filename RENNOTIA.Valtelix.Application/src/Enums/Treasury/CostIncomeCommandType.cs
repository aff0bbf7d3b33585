/*
 * Tells whether a command records a cost (1) or an income (2).
 */
namespace RENNOTIA.Valtelix.Application.Enums.Treasury
{
    public enum CostIncomeCommandType

    {
        Cost = 1,
        Income = 2
    }
}
