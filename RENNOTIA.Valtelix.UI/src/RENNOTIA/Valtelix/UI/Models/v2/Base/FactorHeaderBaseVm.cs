/*
 * Holds a header number, an int document type code, and date and time as strings; the class is not
 * sealed.
 */
namespace RENNOTIA.Valtelix.UI.Models.v2.Base;

public class FactorHeaderBaseVm
{
    public long? Number { get; set; }
  
    public int DocumentTypeCode { get; set; }

    public string? DateLocal { get; set; }

    public string? Time { get; set; }
}
