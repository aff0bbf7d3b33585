/*
 * Extends ComboItemVm with a sort string and a page number; unlike FilterVm, PageNo here is
 * nullable and has no default.
 */
namespace RENNOTIA.Valtelix.UI.Models.v2
{
    public class PagingComboItemVm : ComboItemVm
    {
        public string Sort { get; set; }
        public int? PageNo { get; set; }
    }
}
