using System.ComponentModel.DataAnnotations.Schema;

namespace RENNOTIA.Valtelix.Domain.Entities.Common.MainMenu
{
    /// <summary>
    /// An item of the program's main menu (TblMenuItems): its place in the tree (ParentID), caption,
    /// icon and address, the window it opens in, the document type and sale system it stands for,
    /// the menu application it belongs to (MenuAppId) and its add button (TblMenuAddButtons).
    /// Members carry the names of MenuItemsDto, which is mapped to and from it.
    /// </summary>
    [Table("TblMenuItems")]
    public class MenuItem
    {
        public int ID { get; set; }
        public int? ParentID { get; set; }
        public string Caption { get; set; }
        public int? IconId { get; set; }
        public string Href { get; set; }
        public bool IsActive { get; set; }
        public bool IsMobile { get; set; }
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
        public MenuAddButton AddButton { get; set; }
    }
}
