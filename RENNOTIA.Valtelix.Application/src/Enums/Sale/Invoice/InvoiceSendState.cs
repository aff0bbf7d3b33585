namespace RENNOTIA.Valtelix.Application.Enums.Sale.Invoice
{
    /// <summary>
    /// UnSent is 0, so a newly created invoice starts as unsent without explicit assignment.
    /// </summary>
    public enum InvoiceSendState
    {
        UnSent = 0,

        Sent = 1,

        Failed = 2,

        Pending = 3,

        /// <summary>
        /// As a filter: any send state. No invoice is stored in this state; the number only has
        /// to differ from the others.
        /// </summary>
        Neutral = 4,

        /// <summary>
        /// The names the repositories use for the same states.
        /// </summary>
        NotSent = UnSent,
        UnSend = UnSent,
        Send = Sent
    }
}
