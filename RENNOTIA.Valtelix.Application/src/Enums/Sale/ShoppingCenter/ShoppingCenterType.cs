namespace RENNOTIA.Valtelix.Application.Enums.Sale.ShoppingCenter
{
    /// <summary>
    /// SaleBuy is 0, so a default value means both buying and selling, not unset.
    /// </summary>
    public enum ShoppingCenterType
    {
        /// <summary>
        /// خرید
        /// </summary>
        Buy = 1,

        /// <summary>
        /// فروش
        /// </summary>
        Sale = 2,

        /// <summary>
        /// خرید و فروش
        /// </summary>
        SaleBuy = 0,
    }
}
