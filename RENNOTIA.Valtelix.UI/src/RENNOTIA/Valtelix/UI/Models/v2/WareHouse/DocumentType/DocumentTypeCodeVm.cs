/*
 * Wraps one int document type code, unlike the long codes used by the other wrappers.
 */
namespace RENNOTIA.Valtelix.UI.Models.v2.WareHouse.DocumentType;

public sealed class DocumentTypeCodeVm
{
    public int Code { get; set; }
}
