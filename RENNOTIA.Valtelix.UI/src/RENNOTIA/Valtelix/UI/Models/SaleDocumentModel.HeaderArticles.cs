/*
 * Pairs one sale document header with its article rows. Both start as new empty instances, so
 * neither is null on construction.
 */
using RENNOTIA.Valtelix.UI.Controllers;
using RENNOTIA.Valtelix.UI.Utils;
using static RENNOTIA.Valtelix.UI.Utils.EnumManager;

namespace RENNOTIA.Valtelix.UI.Models
{
    public class SaleDocumentModel
    {
        public SaleDocumentHeaderModel Header { get; set; } = new SaleDocumentHeaderModel();

        public List<SaleArticleViewModel> Artikles { get; set; } = new List<SaleArticleViewModel>();
    }
}
