namespace RENNOTIA.Valtelix.UI.Models;

/// <summary>
/// The last day (Persian date, yyyy/MM/dd) whose invoices sent to the tax office are asked about;
/// an invalid or empty date means today.
/// </summary>
public class InquiryTaxFactorParamModel
{
    public string ToDateLocal { get; set; }
}
