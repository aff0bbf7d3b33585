namespace RENNOTIA.Valtelix.Application.Enums.Sale
{
    /// <summary>
    /// Numbers 4 to 6 are shared with ShopSystemType. Keep them aligned so a cast between the two
    /// enums keeps its meaning.
    /// </summary>
    public enum SaleSystemType
    {
        /// <summary>
        /// سامانه تجارت
        /// </summary>
        Trade = 1,

        /// <summary>
        /// سامانه فروشگاهی
        /// </summary>
        Shop = 2,

        /// <summary>
        /// سامانه فاکتور
        /// </summary>
        Factor = 3,

        /// <summary>
        /// سامانه صندوق فروشگاهی
        /// </summary>
        POS = 4,

        /// <summary>
        /// سامانه سفارو
        /// </summary>
        Melroria = 5,

        /// <summary>
        /// سامانه ابرا آبخشان
        /// </summary>
        Meldevik = 6,
    }
}
