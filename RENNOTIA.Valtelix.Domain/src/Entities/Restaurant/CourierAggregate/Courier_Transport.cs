/*
 * Links a correspondent to an invoice item and records when that link was registered.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace RENNOTIA.Valtelix.Domain.Entities.Restaurant.CourierAggregate;

/// <summary>
/// An invoice item handed to a courier, stored in Res_Courier_Transport.
/// </summary>
[Table("Res_Courier_Transport")]
public class Courier_Transport
{
    public long CorrespondentCode { get; set; }
    public long InvoiceItemCode { get; set; }
    public DateTime RegDate { get; set; }

    /// <summary>
    /// Leaves both codes at 0 and RegDate at the default DateTime value until the setters fill
    /// them.
    /// </summary>
    public Courier_Transport()
    {
    }

    public Courier_Transport(long correspondentCode, long invoiceItemCode, DateTime regDate)
    {
        CorrespondentCode = correspondentCode;
        InvoiceItemCode = invoiceItemCode;
        RegDate = regDate;
    }
}
