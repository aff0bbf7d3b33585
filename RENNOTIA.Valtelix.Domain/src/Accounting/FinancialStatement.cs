namespace RENNOTIA.Valtelix.Domain.Enums;

/// <summary>
/// The financial statement line a ledger account belongs to, stored as its number in
/// Tblkol.Code_SoratMali. A ledger account with no code, or a code not listed, is a temporary
/// account.
/// </summary>
public enum FinancialStatement
{
    /// <summary>
    /// دارایی های جاری
    /// </summary>
    CurrentAssets = 1,
    /// <summary>
    /// دارایی های غیر جاری
    /// </summary>
    NonCurrentAssets = 2,
    /// <summary>
    /// بدهی های جاری
    /// </summary>
    CurrentLiabilities = 3,
    /// <summary>
    /// بدهی های غیر جاری
    /// </summary>
    NonCurrentLiabilities = 4,
    /// <summary>
    /// صاحبان سهام
    /// </summary>
    ShareHolders = 5,
    /// <summary>
    /// حساب های انتظامی
    /// </summary>
    DisciplinaryAccounts = 6
}
