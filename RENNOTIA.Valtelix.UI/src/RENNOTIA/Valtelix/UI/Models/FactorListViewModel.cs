/*
 * Carries one flag for a factor list view; the bool reads false unless it is set.
 */
namespace RENNOTIA.Valtelix.UI.Models
{
    public class FactorListViewModel
    {
        public bool DocumentBaseOperationAccess { get; set; }
    }
}
