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

        Accounting = Hesab,
        Treasury = Trs,
        WareHouse = Anbar,
        Salary = Hogug,
        Production = Tolid
    }
}
