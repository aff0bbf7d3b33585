/*
 * Holds one menu item as a flat set of settable properties: its flags, display size, document-type
 * and sale-system links, and its optional quick-add button.
 */
namespace RENNOTIA.Valtelix.Domain.Dtos.MainMenu;

/// <summary>
/// A row of TblMenuItems with its quick-add button from TblMenuAddButtons (null when the item has
/// none).
/// </summary>
public class MenuItemsDto
{
    public int ID { get; set; }
    public int? ParentID { get; set; }
    public string Caption { get; set; }
    public int? IconId { get; set; }
    public string Href { get; set; }
    public bool IsActive { get; set; }
    public bool IsMobile { get; set; }
    /// <summary>
    /// OpenInTabPage is a nullable bool, so a caller must handle a third, unset state besides true
    /// and false.
    /// </summary>
    public bool? OpenInTabPage { get; set; }
    public bool IsExpand { get; set; }
    public bool IsMain { get; set; }
    public bool IsHeader { get; set; }
    public string GhId { get; set; }
    public string GhIdByCode { get; set; }
    public long Height { get; set; }
    public long Width { get; set; }
    public bool CloseAfterLoading { get; set; }
    public long? DocumentTypeCode { get; set; }
    public long? DocumentTypeParentCode { get; set; }
    public long? SaleSystemCode { get; set; }
    public long? SaleSystemParentCode { get; set; }
    public short? MenuAppId { get; set; }
    public MenuAddButtonDto AddButton { get; set; }
}
