using System.ComponentModel.DataAnnotations.Schema;

namespace RENNOTIA.Valtelix.Domain.Entities.Common.MainMenu
{
    /// <summary>
    /// The add button of a main-menu item (TblMenuAddButtons), kept under the item's ID (MenuID):
    /// the page it opens, in a tab or in a window of the given size.
    /// </summary>
    [Table("TblMenuAddButtons")]
    public class MenuAddButton
    {
        public int ID { get; set; }
        public int MenuID { get; set; }
        public string Caption { get; set; }
        public int? IconId { get; set; }
        public string Href { get; set; }
        public bool IsActive { get; set; }
        public bool? OpenInTabPage { get; set; }
        public string GhId { get; set; }
        public string GhIdByCode { get; set; }
        public long Height { get; set; }
        public long Width { get; set; }
    }
}
