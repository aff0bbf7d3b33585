namespace RENNOTIA.Valtelix.Domain.Enums.Treasury;

public enum AssignorType
{
    /// <summary>
    /// None at 0 marks an operation with no assignor.
    /// </summary>
    None = 0,
    BankAccount = 1,
    CashDesk = 2,
    Correspondent = 3,
    CostIncomeType = 4,
}
