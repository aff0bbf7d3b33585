namespace RENNOTIA.Valtelix.Application.Enums
{
    /// <summary>
    /// The values are fixed integers. 14 and 15 are unused, so do not renumber.
    /// Several names share a number: the SC names and the product-module names below are two
    /// lists over the same numbers.
    /// </summary>
    public enum ValtelixModule
    {
        SCCore = 0,
        SCAccounting = 1,
        SCCafe = 2,
        SCHotel = 3,
        SCRestaurant = 4,
        SCSalary = 5,
        SCTax = 6,
        SCTCPReplication = 7,
        SCWarehouse = 8,
        MobileContracting = 9,
        Kanishka = 10,
        DavarSalesmen = 11,
        SCReplication = 12,
        SCPcms = 13,
        SCManufacturing = 16,

        // The product module the user logged in to (LoginInfoModel.ActiveModule), at the numbers
        // GheyasModule gives them: 1 accounting, 5 sales and support, 6 fast food, 7 customer club.
        // The login sends one of these; no module is 0. The other names stand for the same values.
        Non = 0,
        NONE = Non,
        Gheyas = 1,
        Valtelix = Gheyas,
        ValtelixAccounting = Gheyas,
        AqlValtelix = Gheyas,
        Melroria = 5,
        ValtelixMelroria = Melroria,
        Raaea = Melroria,
        Meldevik = 6,
        ValtelixShopping = Meldevik,
        Shop = Meldevik,
        POS = Meldevik,
        Catering = Meldevik,
        DataAnalysis = Meldevik,
        CustomerClub = 7,
        Customer = CustomerClub,

        // Modules with no number of their own among the above.
        Office = 17,
        Cloud = 18,
        MeldevikPardakht = 19,
        OfflineSale = 20
    }

    public static class ValtelixModuleExtensions
    {
        /// <summary>
        /// False for any integer cast that is not declared, such as 14 or 15.
        /// </summary>
        public static bool IsValid(this ValtelixModule module)
        {
            return Enum.IsDefined(typeof(ValtelixModule), module);
        }
    }
}
