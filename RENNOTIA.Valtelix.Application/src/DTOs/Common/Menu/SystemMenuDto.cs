/*
 * Describes a menu tree. Each SystemMenuDto points to its parent through ParentID and may carry an
 * add button and permission actions. The two mobile classes nest entries as a parent, its headers
 * and each header's child items. Several flags default to true, so a freshly built entry is
 * active, closes after loading and has technical codes enabled.
 */
using System.Collections.Generic;

namespace RENNOTIA.Valtelix.Application.DTOs.Common.Menu
{
    /// <summary>
    /// Like ValtelixMenuDto, but IsActive defaults to true and OpenInTabPage is nullable.
    /// </summary>
    public class SystemMenuDto
    {
        public long ID { get; set; }
        public long ParentID { get; set; }
        public string? Caption { get; set; }
        public int IconId { get; set; }
        public string? Href { get; set; }
        public string? MobileHref { get; set; }
        /// <summary>
        /// Entries are active unless turned off, unlike ValtelixMenuDto where it defaults to false.
        /// </summary>
        public bool IsActive { get; set; } = true;
        public bool IsMobile { get; set; }
        public bool? OpenInTabPage { get; set; }
        public bool IsExpand { get; set; }
        public bool IsMain { get; set; }
        public bool IsHeader { get; set; }
        public string? GhId { get; set; }
        public string? GhIdByCode { get; set; }
        public long Height { get; set; }
        public long Width { get; set; }
        /// <summary>
        /// Starts true, so an entry closes after loading unless this is switched off.
        /// </summary>
        public bool CloseAfterLoading { get; set; } = true;
        /// <summary>
        /// Starts true like IsActive, so the flag stays on unless it is switched off.
        /// </summary>
        public bool EnabledTechnicalCode { get; set; } = true;
        public long DocumentTypeCode { get; set; }
        public long DocumentTypeParentCode { get; set; }
        public long? SaleSystemCode { get; set; }
        public long? SaleSystemParentCode { get; set; }
        /// <summary>
        /// Stays null when no actions are given, so readers must handle null as well as an empty
        /// array.
        /// </summary>
        public PermissionAction[]? PermissionAction { get; set; }
        public SystemMenuAddButtonDto? AddButton { get; set; }
        public string? IconName { get; set; }
    }

    public class SystemMenuAddButtonDto
    {
        public string? Caption { get; set; }
        public int IconId { get; set; }
        public string? Href { get; set; }
        /// <summary>
        /// Defaults to true, matching the menu entry that owns the button.
        /// </summary>
        public bool IsActive { get; set; } = true;
        public bool? OpenInTabPage { get; set; }
        public string? GhId { get; set; }
        public string? GhIdByCode { get; set; }
        public long Height { get; set; }
        public long Width { get; set; }
        public PermissionAction[]? PermissionAction { get; set; }
    }

    public class PermissionAction
    {
        public string? Id { get; set; }
        public string? Name { get; set; }
    }

    public class SystemMenuHeaderMobileDto
    {
        public SystemMenuDto? Header { get; set; }
        /// <summary>
        /// Starts as an empty list, so children can be added without a null check.
        /// </summary>
        public List<SystemMenuDto> Childs { get; set; } = new List<SystemMenuDto>();
    }

    public class SystemMenuMobileDto
    {
        public SystemMenuDto? Parent { get; set; }
        /// <summary>
        /// Also starts empty, so a mobile parent without headers yields an empty list rather than
        /// null.
        /// </summary>
        public List<SystemMenuHeaderMobileDto> Headers { get; set; } = new List<SystemMenuHeaderMobileDto>();
    }
}
