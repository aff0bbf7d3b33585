/*
 * Describes a menu entry and its optional add button, with each entry pointing to its parent
 * through ParentID. Unlike the system variant, IsActive and OpenInTabPage here are plain booleans
 * that start false.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Common.Menu
{
    public class ValtelixMenuAddButtonDto
    {
        public string? Caption { get; set; }
        public int IconId { get; set; }
        public string? Href { get; set; }
        public bool IsActive { get; set; }
        /// <summary>
        /// Not nullable here, so an unset value reads as false rather than as unknown.
        /// </summary>
        public bool OpenInTabPage { get; set; }
        public string? GhId { get; set; }
        public string? GhIdByCode { get; set; }
        public long Height { get; set; }
        public long Width { get; set; }
    }
    public class ValtelixMenuDto
    {
        public long ID { get; set; }
        public long ParentID { get; set; }
        public string? Caption { get; set; }
        public int IconId { get; set; }
        public string? Href { get; set; }
        public bool IsActive { get; set; }
        public bool IsMobile { get; set; }
        public bool OpenInTabPage { get; set; }
        public bool IsExpand { get; set; }
        public bool IsMain { get; set; }
        public bool IsHeader { get; set; }
        public string? GhId { get; set; }
        public string? GhIdByCode { get; set; }
        public long Height { get; set; }
        public long Width { get; set; }
        /// <summary>
        /// The only flag in this class that starts true; IsActive and the others start false.
        /// </summary>
        public bool CloseAfterLoading { get; set; } = true;
        public long DocumentTypeCode { get; set; }
        public long DocumentTypeParentCode { get; set; }
        public long? SaleSystemCode { get; set; }
        public long? SaleSystemParentCode { get; set; }
        public ValtelixMenuAddButtonDto? AddButton { get; set; }
    }
}
