namespace RENNOTIA.Valtelix.Domain.Enums.User;

/// <summary>
/// The State column of LUsers. Active users have State 1 (the capitalist user links list only
/// those); the system administrator's row carries State 3, which the user queries test as a plain
/// number.
/// </summary>
public enum State
{
    Active = 1,
}
