namespace RENNOTIA.Valtelix.UI.Models;

/// <summary>
/// An invoice sent to the tax office whose answer is still awaited (a row of Gn_TaxFactor).
/// </summary>
public class TaxInquiryModel
{
    /// <summary>
    /// The invoice's serial, the FactorSerial of its TaxError rows.
    /// </summary>
    public long Code { get; set; }

    /// <summary>
    /// Gn_TaxFactor's name for the invoice's serial: the query's IdFactor column fills Code.
    /// </summary>
    public long IdFactor { get => Code; set => Code = value; }

    public string TaxReferenceNumber { get; set; }

    /// <summary>
    /// The tax id the invoice was sent with; it becomes its TaxId once the office accepts it.
    /// </summary>
    public string TmpTaxId { get; set; }
}
