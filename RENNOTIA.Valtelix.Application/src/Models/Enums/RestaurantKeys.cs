namespace RENNOTIA.Valtelix.Application.Models.Enums
{
    /// <summary>
    /// Key-value settings the restaurant screens read by name (nameof), such as the customer an
    /// order falls back to.
    /// </summary>
    public enum RestaurantKeys
    {
        DefaultCustomer,
    }
}
