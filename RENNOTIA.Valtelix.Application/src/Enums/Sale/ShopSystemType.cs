using System.ComponentModel;

namespace RENNOTIA.Valtelix.Application.Enums.Sale
{
    /// <summary>
    /// POS, Melroria and Meldevik reuse the SaleSystemType numbers 4 to 6. None is -1, outside that
    /// range, so it never matches a real system.
    /// </summary>
    public enum ShopSystemType
    {
        [Description("ناشناس")]
        None = -1,

        /// <summary>
        /// سامانه صندوق فروشگاهی
        /// </summary>
        [Description("صندوق فروشگاهی")]
        POS = 4,

        /// <summary>
        /// سامانه سفارو
        /// </summary>
        [Description("سفارو")]
        Melroria = 5,

        /// <summary>
        /// سامانه ابرا آبخشان
        /// </summary>
        [Description("ابرا")]
        Meldevik = 6,
    }
}
