/*
 * Pairs an optional sale document model with the fiscal year it belongs to.
 */
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.DocumentType;

namespace RENNOTIA.Valtelix.UI.Models
{
    public class SaleModel
    {

        #region [ - Sales - ]
        public SaleDocumentModel? Model { get; set; }

        public int FiscalYear { get; set; }       

        #endregion     

    }
}
