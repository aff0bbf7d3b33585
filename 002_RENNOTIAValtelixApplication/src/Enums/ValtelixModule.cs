namespace RENNOTIA.Valtelix.Application.Enums
{
    /// <summary>
    /// The values are fixed integers. 14 and 15 are unused, so do not renumber.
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
        SCManufacturing = 16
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
