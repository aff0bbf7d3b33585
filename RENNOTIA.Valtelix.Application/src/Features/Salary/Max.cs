namespace RENNOTIA.Valtelix.Application.Features.Salary;

/// <summary>
/// Largest lengths of text columns, named after the kind of column and its SQL type; validators
/// check input against them before it is stored.
/// </summary>
public static class Max
{
    /// <summary>
    /// A code or number typed by the user, stored as nvarchar(50).
    /// </summary>
    public const int MasterCode_nvarchar50 = 50;

    /// <summary>
    /// A title or description, stored as nvarchar(500).
    /// </summary>
    public const int Title_nvarchar500 = 500;
}
