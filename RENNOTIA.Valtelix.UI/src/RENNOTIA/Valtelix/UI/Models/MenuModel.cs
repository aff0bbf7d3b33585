using RENNOTIA.Valtelix.Application.DTOs.Common.Menu;

namespace RENNOTIA.Valtelix.UI.Models;

/// <summary>
/// One entry of the main menu. The menu is a flat list whose tree is given by ParentID: sections
/// (IsMain) hang under 1000, headers (IsHeader) under their section and pages under their header.
/// GhId is the permission key, Href the page opened; the sale entries also carry the document type
/// and sale system they open.
/// </summary>
public class MenuModel
{
    public int ID { get; set; }
    public int ParentID { get; set; }
    public string Caption { get; set; }
    public int IconId { get; set; }
    public bool IsMain { get; set; }
    public bool IsHeader { get; set; }
    public bool IsExpand { get; set; }
    public bool OpenInTabPage { get; set; }
    public bool CloseAfterLoading { get; set; }
    public string GhId { get; set; }
    /// <summary>
    /// Permission key of the entry's own document code, where it differs from GhId.
    /// </summary>
    public string GhIdByCode { get; set; }
    public string Href { get; set; }
    public bool IsActive { get; set; }
    public long Height { get; set; }
    public long Width { get; set; }
    public long DocumentTypeCode { get; set; }
    public int DocumentTypeParentCode { get; set; }
    public long SaleSystemCode { get; set; }
    public int SaleSystemParentCode { get; set; }
    /// <summary>
    /// The "add" button shown beside a list entry, opening the page that issues a new document.
    /// </summary>
    public AddButtonMenuModel AddButton { get; set; }
    /// <summary>
    /// What the signed-in user may do on the entry's page; not mapped from the menu data, set
    /// after mapping.
    /// </summary>
    public PermissionAction[] PermissionAction { get; set; }
}

/// <summary>
/// The "add" button of a menu entry: its caption, icon, permission keys and the page it opens.
/// </summary>
public class AddButtonMenuModel
{
    public string Caption { get; set; }
    public int IconId { get; set; }
    public string GhId { get; set; }
    public string GhIdByCode { get; set; }
    public string Href { get; set; }
    public bool OpenInTabPage { get; set; }
    public bool IsActive { get; set; }
    public long Height { get; set; }
    public long Width { get; set; }
    public PermissionAction[] PermissionAction { get; set; }
}
