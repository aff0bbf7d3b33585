using RENNOTIA.Valtelix.Application.DTOs.Sale.SalesDocumentRelation;
using RENNOTIA.Valtelix.Application.DTOs.Sale.SaleDocument;
using RENNOTIA.Valtelix.Application.DTOs.Sale.SaleDocumentAccDocDetail;
using RENNOTIA.Valtelix.Application.DTOs.Sale.SaleDocumentDetail;
using RENNOTIA.Valtelix.Application.DTOs.Sale.SaleDocumentOperation;
using RENNOTIA.Valtelix.Application.DTOs.Sale.SaleDocumentOperationDetail;
using RENNOTIA.Valtelix.Application.DTOs.Sale.SaleDocumentOperationMaster;
using RENNOTIA.Valtelix.Application.DTOs.Sale.SaleDocumentOperationSalesByExpert;
using RENNOTIA.Valtelix.Application.DTOs.Sale.SaleDocumentOperationSalesByExpertDetail;
using RENNOTIA.Valtelix.Application.DTOs.Sale.SaleDocumentOperationSalesExperts;
using RENNOTIA.Valtelix.Application.DTOs.Sale.SaleDocumentOperationSalesExpertsAllocated;
using RENNOTIA.Valtelix.Application.DTOs.Sale.SaleManagement.Discounts;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Document;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.DocumentType;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.DocumentType.DocumentTypeItem;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.DocumentTypeRelation;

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
