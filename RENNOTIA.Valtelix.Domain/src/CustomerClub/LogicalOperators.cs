namespace RENNOTIA.Valtelix.Domain.Enums.CustomerClub;

/// <summary>
/// عملگر شرطی بین ویژگی های کارتکس
/// </summary>
public enum LogicalOperators
{
    /// <summary>
    /// And is 0, Or is 1, since neither member sets a value.
    /// </summary>
    And,

    Or
}
