namespace RENNOTIA.Valtelix.Application.Enums.Sale.TaxPayers
{
    /// <summary>
    /// All is 0, so an unset filter value selects every record regardless of error state.
    /// </summary>
    public enum ErrorStatus
    {
        /// <summary>
        /// All = 0
        /// </summary>
        All = 0,

        /// <summary>
        /// Failed = 1
        /// </summary>
        Failed = 1,

        /// <summary>
        /// Success = 2
        /// </summary>
        Success = 2,
    }
}
