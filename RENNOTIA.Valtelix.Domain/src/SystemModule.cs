namespace RENNOTIA.Valtelix.Domain.Enums
{
    /// <summary>
    /// The system that issued a document. The numbers are the ones the document queries give for
    /// SystemSanad ('hesab' 1, 'trs' 2, 'anbar' 3, 'hogug' 4, 'sale' 5, 'tolid' 6, 'amval' 7), so
    /// they must not be renumbered. The English names stand for the same values.
    /// </summary>
    public enum SystemModule
    {
        Hesab = 1,
        Trs = 2,
        Anbar = 3,
        Hogug = 4,
        Sale = 5,
        Tolid = 6,
        Amval = 7,
        // Systems that issue no document of their own: they have no SystemSanad code and are
        // used only to pick a document lock's object name.
        Tax = 8,
        Restaurant = 9,

        // Other names the callers use for the same systems. Enum.GetName gives, for a number
        // with several names, the one its place in this list leads to (recycle-bin entries are
        // named by it: 1 Accounting, 2 Treasury, 5 SalesManagement); keep the order.
        Document = Hesab,
        Chequebook = Trs,
        WareHouse = Anbar,
        Salary = Hogug,
        Production = Tolid,
        Acc = Hesab,
        Hesabdari = Hesab,
        ValtelixHesabdari = Hesab,
        Financial = Hesab,
        AccountingInputSystem = Hesab,
        Accounting = Hesab,
        TafsilHesab = Hesab,
        ManagementAccounting = Hesab,
        ManagementAccountingSeal = Hesab,
        TRS = Trs,
        Cheque = Trs,
        Treasury = Trs,
        TreasuryArticle = Trs,
        Next = Trs,
        Wareroom = Anbar,
        StoreWareHouse = Anbar,
        Inventory = Anbar,
        Hoghoogh = Hogug,
        Shop = Sale,
        GheyasSale = Sale,
        SalesManagement = Sale,
        Buy = Sale,
        Sell = Sale,
        Purchase = Sale,
        BaseFactor = Sale,
        Tadbir = Tax
    }
}
