/*
 * Holds combo search text, the selected code as a string, and an optional ByIdentity flag;
 * PagingComboItemVm extends it.
 */
namespace RENNOTIA.Valtelix.UI.Models.v2
{
    public class ComboItemVm
    {
        public string Search { get; set; }
        public string SelectedCode { get; set; }
        public bool? ByIdentity { get; set; }
    }
}
