using RENNOTIA.Valtelix.UI.Utils;

namespace RENNOTIA.Valtelix.UI.Models;

/// <summary>
/// One parent document type (sale, purchase, return, store opening ...) with its translated name,
/// and whether it belongs to the sale system (sale, purchase, their returns and pre-invoice).
/// </summary>
public class DocumentTypeAccessModel
{
    public long Code { get; set; }
    public string Name { get; set; } = string.Empty;
    public bool IsSaleDocument { get; set; }
    public EnumManager.DocumentTypeParentCode DocumentTypeParentCode { get; set; }
}
