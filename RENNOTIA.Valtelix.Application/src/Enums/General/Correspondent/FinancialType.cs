namespace RENNOTIA.Valtelix.Application.Enums.General.Correspondent;

/// <summary>
/// All is zero and means no filter by type.
/// </summary>
public enum FinancialType
{
    All = 0,

    Marketer = 1,

    Personnel = 2,

    Supplier = 3,

    Customer = 4,

    /// <summary>
    /// Another name for Marketer, used where the filter reads the IsSeller column.
    /// </summary>
    Seller = Marketer
}
