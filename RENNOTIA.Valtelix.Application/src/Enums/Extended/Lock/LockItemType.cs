/*
 * Each member copies the number of a LockName member, so the two stay aligned; AccountingApi takes
 * its number from AcountingApi.
 */
namespace RENNOTIA.Valtelix.Application.Enums.Extended.Lock;

public enum LockItemType
{
    SaleApi = (int)LockName.SaleApi,
    AccountingApi = (int)LockName.AcountingApi,
    TreasuryApi = (int)LockName.TreasuryApi,
    OnlineUser = (int)LockName.OnlineUser,
    CurrencySystem = (int)LockName.CurrencySystem
}
