namespace RENNOTIA.Valtelix.Application.Enums.Sale.TaxPayers
{
    /// <summary>
    /// All is 0 for an unfiltered query. The numbering skips 4, so keep the existing numbers fixed.
    /// </summary>
    public enum SendStatus
    {
        /// <summary>
        ///  All = 0
        /// </summary>
        All = 0,

        /// <summary>
        ///  NotSend = 1
        /// </summary>
        NotSend = 1,

        /// <summary>
        ///  FailedSend = 2
        /// </summary>
        FailedSend = 2,

        /// <summary>
        ///  SuccessSend = 3
        /// </summary>
        SuccessSend = 3,

        /// <summary>
        ///  FailedCanceled = 5
        /// </summary>
        FailedCanceled = 5,

        /// <summary>
        ///  SuccessCanceled = 6
        /// </summary>
        SuccessCanceled = 6,

        /// <summary>
        ///  FailedCorrected = 7
        /// </summary>
        FailedCorrected = 7,

        /// <summary>
        ///  SuccessCorrected = 8
        /// </summary>
        SuccessCorrected = 8,
    }
}
