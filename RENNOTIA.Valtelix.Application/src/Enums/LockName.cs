/*
 * Each member has a fixed code and the codes do not run in sequence. LockItemType copies five of
 * them, so changing a value here also changes it there.
 */
namespace RENNOTIA.Valtelix.Application.Enums;

public enum LockName
{
    CurrencySystem = 411,
    OnlineUser = 383,
    Trade = 392,
    SaleApi = 416,
    AcountingApi = 417,
    TreasuryApi = 418,
    DatabaseLimit = 385,
    LanguageLimit = 370,
    WareHouse = 391,
    Treasury = 390,
    
    /// <summary>
    /// فست فود و کافه
    /// </summary>
    Meldevik = 374
}
