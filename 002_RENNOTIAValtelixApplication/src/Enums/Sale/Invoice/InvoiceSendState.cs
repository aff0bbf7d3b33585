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

        Pending = 3
    }
}
