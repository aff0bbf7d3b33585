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

    // The names below are the spellings the callers use for the same kinds, so they share those
    // values. A side given only by its accounts (subsidiary, detail, cost center, project) has no
    // assignor.
    Account = None,
    Detail = None,
    Free = None,
    FreeAccount = None,
    Undefined = None,
    Bank = BankAccount,
    Banking = BankAccount,
    BankDomestic = BankAccount,
    Corresponded = Correspondent,
    Person = Correspondent,
    Income = CostIncomeType,
    CostType = CostIncomeType,
}
