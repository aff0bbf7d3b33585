/*
 * Serves the sales screens. Most actions bind a request object from the HTTP request, pass it to
 * the mediator, and return the handler's result as JSON, a JsonActionResult or a view model. The
 * session values MainSaleCustomer, FiscalYearId and HSCId are read fresh on each request and scope
 * several queries and every inventory action. The inventory actions skip the mediator and run SQL
 * directly against Sale_InventoryAudit or Inventory_Audit_View, always filtered by the session
 * fiscal year. Each statement uses its own short-lived connection with no shared transaction.
 * Together they move the year's audit row between states by rewriting FinalState, FistTime,
 * UpdateProduct and UpdateState, and ResetInventory finally hands the row to a command and deletes
 * it.
 */
using System;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using MediatR;
using Microsoft.AspNetCore.Mvc; 
using Microsoft.Extensions.Configuration;
using RENNOTIA.Valtelix.Application.DTOs.Sale.SaleCustomerPrice;
using RENNOTIA.Valtelix.Application.DTOs.Sale.SaleDocument;
using RENNOTIA.Valtelix.Application.DTOs.Sale.SaleProductPriceSearch;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Document;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.DocumentType;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.DocumentType.DocumentTypeItem;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.DocumentTypeRelation;
using RENNOTIA.Valtelix.Application.Features.Sale.PosCashRegisters.Queries.GetSaleDocumentList;
using RENNOTIA.Valtelix.Application.Features.Sale.SaleCustomerProductMappings.Commands.Create;
using RENNOTIA.Valtelix.Application.Features.Sale.SaleCustomerProductMappings.Commands.DeleteList;
using RENNOTIA.Valtelix.Application.Features.Sale.SaleCustomerProductMappings.Queries.GetAll;
using RENNOTIA.Valtelix.Application.Features.Sale.SaleCustomerProductMappings.Queries.ImportFromExcel;
using RENNOTIA.Valtelix.Application.Features.Sale.SaleCustomersPrices.Commands.Create;
using RENNOTIA.Valtelix.Application.Features.Sale.SaleCustomersPrices.Commands.Delete;
using RENNOTIA.Valtelix.Application.Features.Sale.SaleCustomersPrices.Commands.DeleteById;
using RENNOTIA.Valtelix.Application.Features.Sale.SaleCustomersPrices.Commands.TransferPrice;
using RENNOTIA.Valtelix.Application.Features.Sale.SaleCustomersPrices.Commands.Update;
using RENNOTIA.Valtelix.Application.Features.Sale.SaleCustomersPrices.Queries.GetAll;
using RENNOTIA.Valtelix.Application.Features.Sale.SaleCustomersPrices.Queries.GetAllInvertory;
using RENNOTIA.Valtelix.Application.Features.Sale.SaleCustomersPrices.Queries.GetByDate;
using RENNOTIA.Valtelix.Application.Features.Sale.SaleCustomersPrices.Queries.GetById;
using RENNOTIA.Valtelix.Application.Features.Sale.SaleCustomersPrices.Queries.GetSaleCustomersPriceList;
using RENNOTIA.Valtelix.Application.Features.Sale.SaleDocument.CancelByFiscalYear.Commands.Insert;
using RENNOTIA.Valtelix.Application.Features.Sale.SaleDocument.CancelByFiscalYear.Commands.InsertByForm;
using RENNOTIA.Valtelix.Application.Features.Sale.SaleDocument.CancelByFiscalYear.Queries.GetById;
using RENNOTIA.Valtelix.Application.Features.Sale.SaleDocument.CancelByFiscalYear.Queries.GetList;
using RENNOTIA.Valtelix.Application.Features.Sale.SaleDocument.Queries.GetProductHistory;
using RENNOTIA.Valtelix.Application.Features.Sale.SaleDocument.SalesInvoiceTaxPayersCanceled.Commands.Insert;
using RENNOTIA.Valtelix.Application.Features.Sale.SaleDocument.SalesInvoiceTaxPayersCanceled.Queries.GetById;
using RENNOTIA.Valtelix.Application.Features.Sale.SaleDocument.SalesInvoiceTaxPayersCanceled.Queries.GetList;
using RENNOTIA.Valtelix.Application.Features.Sale.SaleDocument.SalesInvoiceTaxPayersCanceled.Queries.GetListForm;
using RENNOTIA.Valtelix.Application.Features.Sale.SaleDocumentOperation.Commands.Create;
using RENNOTIA.Valtelix.Application.Features.Sale.SaleDocumentOperation.Commands.Insert;
using RENNOTIA.Valtelix.Application.Features.Sale.SaleDocumentOperation.Queries.GetById;
using RENNOTIA.Valtelix.Application.Features.Sale.SaleDocumentOperationDetail.Commands.Insert;
using RENNOTIA.Valtelix.Application.Features.Sale.SaleDocumentOperationDetail.Queries.GetList;
using RENNOTIA.Valtelix.Application.Features.Sale.SaleDocumentOperationDetail.Queries.GetListByMaster;
using RENNOTIA.Valtelix.Application.Features.Sale.SaleDocumentOperationMaster.Commands.Insert;
using RENNOTIA.Valtelix.Application.Features.Sale.SaleDocumentOperationMaster.Queries.GetById;
using RENNOTIA.Valtelix.Application.Features.Sale.SaleDocumentOperationMaster.Queries.GetList;
using RENNOTIA.Valtelix.Application.Features.Sale.SaleDocumentOperationSalesByExpert.Commands.Insert;
using RENNOTIA.Valtelix.Application.Features.Sale.SaleDocumentOperationSalesByExpert.Queries.GetById;
using RENNOTIA.Valtelix.Application.Features.Sale.SaleDocumentOperationSalesByExpert.Queries.GetList;
using RENNOTIA.Valtelix.Application.Features.Sale.SaleDocumentOperationSalesByExpert.Queries.GetListByMaster;
using RENNOTIA.Valtelix.Application.Features.Sale.SaleDocumentOperationSalesByExpertDetail.Commands.Insert;
using RENNOTIA.Valtelix.Application.Features.Sale.SaleDocumentOperationSalesByExpertDetail.Queries.GetList;
using RENNOTIA.Valtelix.Application.Features.Sale.SaleDocumentOperationSalesByExpertDetail.Queries.GetListByMaster;
using RENNOTIA.Valtelix.Application.Features.Sale.SaleDocumentOperationSalesExperts.Commands.Insert;
using RENNOTIA.Valtelix.Application.Features.Sale.SaleDocumentOperationSalesExperts.Queries.GetById;
using RENNOTIA.Valtelix.Application.Features.Sale.SaleDocumentOperationSalesExperts.Queries.GetList;
using RENNOTIA.Valtelix.Application.Features.Sale.SaleDocumentOperationSalesExperts.Queries.GetListByParent;
using RENNOTIA.Valtelix.Application.Features.Sale.SaleDocumentOperationSalesExpertsAllocated.Commands.Insert;
using RENNOTIA.Valtelix.Application.Features.Sale.SaleDocumentOperationSalesExpertsAllocated.Queries.GetList;
using RENNOTIA.Valtelix.Application.Features.Sale.SaleDocumentOperationSalesExpertsAllocated.Queries.GetListByMaster;
using RENNOTIA.Valtelix.Application.Features.Sale.SaleDocumentRelation.Queries.GetInventory;
using RENNOTIA.Valtelix.Application.Features.Sale.SaleDocuments.Commands.ChangeDocumentState;
using RENNOTIA.Valtelix.Application.Features.Sale.SaleDocuments.Commands.Create;
using RENNOTIA.Valtelix.Application.Features.Sale.SaleDocuments.Commands.FactorOperation;
using RENNOTIA.Valtelix.Application.Features.Sale.SaleDocuments.Commands.InsertProduct;
using RENNOTIA.Valtelix.Application.Features.Sale.SaleDocuments.Commands.OrganizeDocuments;
using RENNOTIA.Valtelix.Application.Features.Sale.SaleDocuments.Commands.Transfer;
using RENNOTIA.Valtelix.Application.Features.Sale.SaleDocuments.Queries.GetAccDoc;
using RENNOTIA.Valtelix.Application.Features.Sale.SaleDocuments.Queries.GetAccDocByParent;
using RENNOTIA.Valtelix.Application.Features.Sale.SaleDocuments.Queries.GetAll;
using RENNOTIA.Valtelix.Application.Features.Sale.SaleDocuments.Queries.GetList;
using RENNOTIA.Valtelix.Application.Features.Sale.SaleProductPriceSearch.Queries.GetByPriceFix;
using RENNOTIA.Valtelix.Domain.Sale;
using RENNOTIA.Valtelix.UI.Models;
using RENNOTIA.Valtelix.UI.Models.Sale;
using RENNOTIA.Valtelix.UI.Models.Sales;
using RENNOTIA.Shared.Common.Infrastructure.Utilities.Encryption;
using RENNOTIA.Shared.Kernel.Exceptions;
using RENNOTIA.Shared.Kernel.Features.SaleCustomers.Queries.GetAllForTransferPrice;
using RENNOTIA.Shared.Kernel.Features.SaleCustomers.Queries.GetList;
using RENNOTIA.Shared.Kernel.Features.SaleCustomers.Queries.GetProductPrice;
using RENNOTIA.Shared.Kernel.Features.SaleCustomers.Queries.GetProductPriceOut;
using System.Net.Mail;
using System.Net.Http;
using System.Net.Http.Json;
using System.Net.Sockets;
using System.IO;
using System.Text;
using System.Linq.Expressions;
using System.Text.Json;
using System.Drawing.Drawing2D;
using System.Collections.Concurrent;
using ClosedXML.Excel;
using Microsoft.AspNetCore.Authorization;
using Microsoft.Data.SqlClient;
using Quartz;
using Quartz.Util;
using Microsoft.AspNetCore.RateLimiting;
using RENNOTIA.Shared.Kernel.Features.SaleOrderDelivery.Queries.ExportExcel;
using RENNOTIA.Shared.Kernel.Features.SaleOrderDelivery.Queries.GetList;
using RENNOTIA.Valtelix.Application.Features.Sale.SaleDocuments.Queries.GetDocFilePath;
using RENNOTIA.Valtelix.Application.Features.Sale.SaleDocumentRelation.Commands.Create;
using RENNOTIA.Valtelix.Application.Features.Sale.SaleDocumentRelation.Queries.MultipleIssueApprovals;
using RENNOTIA.Valtelix.Application.Features.Sale.SaleDocumentRelation.Commands.Delete;
using RENNOTIA.Valtelix.Application.Features.Sale.SaleDocumentRelation.Queries.ExportExcelMultipleIssueApproval;
using RENNOTIA.Valtelix.Application.Features.Sale.SaleDocuments.Queries.GetGridPaged;
using RENNOTIA.Valtelix.Application.Features.Sale.SaleDocuments.Queries.GetByParent;
using RENNOTIA.Valtelix.Application.Features.Sale.SaleDocument.PreCancel.Queries.GetList;
using RENNOTIA.Valtelix.Application.Features.Sale.SaleDocument.PreCancel.Queries.GetById;
using RENNOTIA.Valtelix.Application.Features.Sale.SaleDocument.PreCancel.Command.Insert;
using RENNOTIA.Valtelix.Application.Features.Sale.SaleDocument.PreCancel.Queries.GetTaxPayersByDocumentId;
using RENNOTIA.Valtelix.Application.Features.Sale.SaleDocuments.Commands.CheckTaxPayersServerTime;
using RENNOTIA.Valtelix.Application.Features.Sale.SaleDocuments.Commands.ReloadCanceledInvoices;
using RENNOTIA.Valtelix.Application.Features.Sale.StoreLists.Commands.Transfer;

namespace RENNOTIA.Valtelix.UI.Controllers;

/// <summary>
/// Every action requires an authenticated user. The primary-constructor parameters are captured for
/// all actions. mediator routes each request object to the handler registered for its type.
/// configuration is read only for the DefaultConnection string that the inventory actions use.
/// </summary>
[Authorize]
public class SaleController(ISender mediator, IConfiguration configuration) : Controller
{ 
    #region FactorManager 

    /// <summary>
    /// Runs the document list query with empty date and cancel values and type code "-1", then
    /// fills two ViewBag document-type lists before rendering. The view's model is the result's
    /// Data, not the whole result wrapper.
    /// </summary>
    public async Task<IActionResult> FactorManager()
    {
        // These literal values are sent unchanged; how the handler treats the empty strings and
        // "-1" is decided there, not here.
        var result = await mediator.Send(new GetSaleDocumentListQuery()
        {
            FromDate = "",
            ToDate = "",
            DocumentTypeCode = "-1",
            IsCanceled = ""
        }); 

        // DocumentTypeListDefault holds only the SaleInvoice code. The list below holds six
        // sale-related codes. The two queries are awaited one after the other, not in parallel.
        ViewBag.DocumentTypeListDefault = await mediator.Send(new GetDocumentTypeListQuery { Code = ((int)DocumentTypeConstant.SaleInvoice).ToString() });
        // The six enum values are written as integers and joined with commas in the order listed
        // here. For example, values 1, 2 and 3 would be sent as the single string "1,2,3".
        ViewBag.DocumentTypeListDocument = await mediator.Send(new GetDocumentTypeListQuery { Code = $"{(int)DocumentTypeConstant.SaleInvoice},{(int)DocumentTypeConstant.ServiceInvoice},{(int)DocumentTypeConstant.SaleOrder},{(int)DocumentTypeConstant.ProformaInvoice},{(int)DocumentTypeConstant.AmendmentInvoice},{(int)DocumentTypeConstant.ReturnSaleInvoice}" });
        return View(result.Data);
    }

    /// <summary>
    /// DisableRateLimiting exempts this action from the app's rate-limiting policies. Nothing is
    /// loaded here: only the number, read-only flag and guard from the query string reach the
    /// model, and every other SaleDocumentModel property stays null.
    /// </summary>
    [DisableRateLimiting]
    public async Task<IActionResult> AddFactor(int DocumentNo = 0, bool readOnly = false, string guard = "")
    {
        // DocumentNo defaults to 0, readOnly to false and guard to an empty string when the
        // request omits them.
        return View(new SaleDocumentModel
        {
            DocumentNumber = DocumentNo,
            Readonly = readOnly,
            Guard = guard
        });
    }

    /// <summary>
    /// Builds the same kind of model as AddFactor for a different view, but without the guard, so
    /// Guard stays null. This action has no rate-limit exemption.
    /// </summary>
    public async Task<IActionResult> FactorManagerReception(int DocumentNo = 0, bool readOnly = false)
    { 
        return View(new SaleDocumentModel
        {
            DocumentNumber = DocumentNo,
            Readonly = readOnly
        });
    }

    /// <summary>
    /// Same two-field model as FactorManagerReception, rendered with the review view.
    /// </summary>
    public async Task<IActionResult> FactorManagerReview(int DocumentNo = 0, bool readOnly = false)
    {
        return View(new SaleDocumentModel
        {
            DocumentNumber = DocumentNo,
            Readonly = readOnly
        });
    }

    /// <summary>
    /// Wraps the id in a GetDocFilePathRequest and returns the handler's result object serialized
    /// as JSON.
    /// </summary>
    public async Task<JsonResult> GetDocFilePath(int DocumentId)
    {
        var result = await mediator.Send(new GetDocFilePathRequest()
        {
            DocumentId = DocumentId
        });
        return Json(result);
    }

    #endregion
    #region SaleDocumentRelationGetList
    /// <summary>
    /// Filter values come from the request, but SaleCustomerId is always overwritten with the
    /// session's MainSaleCustomer, so a client cannot query another customer's relations through
    /// this action.
    /// </summary>
    public async Task<JsonResult> SaleDocumentRelationGetList(GetInventoryQuery query)
    {

        // int.Parse throws when the session has no MainSaleCustomer (null) or holds non-numeric
        // text, and nothing here catches it.
        query.SaleCustomerId = int.Parse(HttpContext.Session.GetString("MainSaleCustomer"));
        var result = await mediator.Send(query);
        var jsonResult = Json(result);
        return jsonResult;
    }

    #endregion
    #region SaleDocumentRelationMultipleIssueApprovalsGetList
    public async Task<JsonResult> SaleDocumentRelationMultipleIssueApprovalsGetList(SaleDocumentRelationMultipleIssueApprovalsQuery query)
    {

        // Applies the same session-customer override as SaleDocumentRelationGetList before sending
        // the multiple-issue-approval query.
        query.SaleCustomerId = int.Parse(HttpContext.Session.GetString("MainSaleCustomer"));
        var result = await mediator.Send(query);
        var jsonResult = Json(result);
        return jsonResult;
    }


    /// <summary>
    /// The file is served only after the export send has completed. It is read from query.Path,
    /// resolved as a virtual path under the web root.
    /// </summary>
    public async Task<FileResult> SaleDocumentRelationMultipleIssueApprovalsExportTOExcel(SaleDocumentRelationMultipleIssueApprovalsExportExcelQuery query)
    {
        var file = await mediator.Send(query);

        // The download name is query.Path from index 18 onward: a 30-character path yields its
        // last 12 characters. A path shorter than 18 characters makes the range throw
        // ArgumentOutOfRangeException. The content type sent is the JSON media type name.
        return File(query.Path, System.Net.Mime.MediaTypeNames.Application.Json, $"{query.Path[18..]}");
    }
    #endregion
    #region gridAll

    /// <summary>
    /// Passes the bound query straight to its handler and returns the result as JSON; no session
    /// values are added.
    /// </summary>
    public async Task<JsonResult> SaleCustomerByGuardId(GetSaleCustomerByGuardIdQuery request)
    {
        var result = await mediator.Send(request);
        return Json(result);
    }

    #endregion
    #region grid
    /// <summary>
    /// No session scoping here: the query is sent exactly as bound, unlike
    /// SaleDocumentRelationGetList.
    /// </summary>
    public async Task<JsonResult> GetList(GetAllSaleDocumentQuery query)
    {  
        var result = await mediator.Send(query);
        
        var jsonResult = Json(result);
        return jsonResult;
    }


    #endregion

    #region SalesGetById
    /// <summary>
    /// Fetches one sale document using only the values bound from the request.
    /// </summary>
    public async Task<JsonResult> SalesGetById(GetSaleDocumentQuery query)
    {
        var result = await mediator.Send(query); 
        var jsonResult = Json(result);
        return jsonResult;
    }
    #endregion



    #region grid factorManagment
    /// <summary>
    /// Same list query that FactorManager uses for its initial load, but with every filter value
    /// bound from the request.
    /// </summary>
    public async Task<JsonResult> GetListFactorManagment(GetSaleDocumentListQuery query)
    {
        var result = await mediator.Send(query);
        var jsonResult = Json(result);        
        return jsonResult;
    }

    #endregion

    #region documentType

    public async Task<JsonResult> DocumentType()
    {
        // Only the SaleOrder code is passed, so the relation type list is requested for that
        // single document type.
        var result = await mediator.Send(new GetDocumentTypeListForRelationQuery() { Code = ((int)DocumentTypeConstant.SaleOrder).ToString() });

        return Json(result);
    }

    #endregion

    #region createSales 

        /// <summary>
        /// Customer price lookup; the query fields come from model binding and are forwarded
        /// unchanged.
        /// </summary>
        public async Task<JsonResult> GetSaleCustomerPrice(GetCustomerPriceQuery query)
        {
           
            var result = await mediator.Send(query);
            return Json(result);
        }

        /// <summary>
        /// Same pattern as GetSaleCustomerPrice, using the out-price query type.
        /// </summary>
        public async Task<JsonResult> GetSaleCustomerPriceOut(GetCustomerPriceOutQuery query)
        {
           
            var result = await mediator.Send(query);
            return Json(result);
        }
        /// <summary>
        /// The query constructor takes fiscal year, product id and document type id in that order.
        /// The int casts leave the values unchanged. Missing parameters bind as 0.
        /// </summary>
        public async Task<JsonResult> GetProductPriceFix(int fiscalYear, int productId, int documentTypeId)
        {
            var model = await mediator.Send(new GetByCustomerPriceFixQuery((int)fiscalYear, productId, (int)documentTypeId));
            return Json(model);
        }

        /// <summary>
        /// Argument order here is product id, then document type id, then customer id. The customer
        /// comes from the customerid parameter, not from the session.
        /// </summary>
        public async Task<JsonResult> GetProductPriceFixByProductIdQuery(int productId, int documentTypeId ,int customerid)
        {
            var model = await mediator.Send(new GetByPriceFixByProductIdQuery(productId, (int)documentTypeId, customerid));
            return Json(model);
        }

        /// <summary>
        /// Builds the sales-expert list query entirely from session values; nothing from the
        /// request is used.
        /// </summary>
        public async Task<JsonResult> GetSaleExpert()
        {
            GetListSaleDocumentOperationSalesExpertsQuery query = new GetListSaleDocumentOperationSalesExpertsQuery();
            // int.Parse throws if FiscalYearId, MainSaleCustomer or HSCId is missing or
            // non-numeric, so this action needs a fully initialised session. HSCId is what fills
            // BranchId.
            query.FiscalYear = int.Parse(HttpContext.Session.GetString("FiscalYearId"));
            query.SaleCustomerId = int.Parse(HttpContext.Session.GetString("MainSaleCustomer"));
            query.BranchId = int.Parse(HttpContext.Session.GetString("HSCId"));

            var result = await mediator.Send(query);

            return Json(result);
        }

        /// <summary>
        /// Same three session-derived filters as GetSaleExpert, sent as the by-parent query
        /// variant.
        /// </summary>
        public async Task<JsonResult> GetSaleExpertParent()
        {
            GetListByParentSaleDocumentOperationSalesExpertsQuery query = new GetListByParentSaleDocumentOperationSalesExpertsQuery();
            query.FiscalYear = int.Parse(HttpContext.Session.GetString("FiscalYearId"));
            query.SaleCustomerId = int.Parse(HttpContext.Session.GetString("MainSaleCustomer"));
            query.BranchId = int.Parse(HttpContext.Session.GetString("HSCId"));

            var result = await mediator.Send(query);

            return Json(result);
        }


        /// <summary>
        /// This and the following lookups each forward a bound master or parent query unchanged and
        /// return the handler result as JSON. None of them applies session scoping.
        /// </summary>
        public async Task<JsonResult> DocumentOperationDetailGetListByMaster(DocumentOperationDetailGetListByMasterQuery getDetailsQuery)
        {
            var result = await mediator.Send(getDetailsQuery);
            return Json(result);
        }

        public async Task<JsonResult> DocumentOperationSalesByExpertDetailGetListByMaster(DocumentOperationSalesByExpertDetailGetListByMasterQuery getDetailsQuery)
        {
            var result = await mediator.Send(getDetailsQuery);
            return Json(result);
        }

        public async Task<JsonResult> DocumentOperationSalesExpertsAllocatedQueryGetListByMaster(DocumentOperationSalesExpertsAllocatedQueryGetListByMasterQuery getDetailsQuery)
        {
            var result = await mediator.Send(getDetailsQuery);
            return Json(result);
        }

        public async Task<JsonResult> DocumentOperationSalesExpertsGetListByParent(DocumentDetailOperationSalesExpertsGetListByParentQuery getDetailsQuery)
        {
            var result = await mediator.Send(getDetailsQuery);
            return Json(result);
        }

        public async Task<JsonResult> DocumentOperationSalesByExpertGetListByMaster(DocumentOperationSalesByExpertGetListByMasterQuery getDetailsQuery)
        {
            var result = await mediator.Send(getDetailsQuery);
            return Json(result);
        }

        /// <summary>
        /// The bound type is the DocumentId by-master query, not the by-master query used by
        /// DocumentOperationSalesByExpertDetailGetListByMaster.
        /// </summary>
        public async Task<JsonResult> DocumentOperationSalesByExpertDetailGetListQuery(DocumentIdOperationSalesByExpertDetailGetListByMasterQuery getDetailsQuery)
        {
            var result = await mediator.Send(getDetailsQuery);
            return Json(result);
        }



        /// <summary>
        /// Product search; the SeachProductQuery instance is filled by model binding and sent as
        /// is.
        /// </summary>
        public async Task<JsonResult> ProductList(SeachProductQuery searchProduct)
        {

            var model = await mediator.Send(searchProduct);
            return Json(model);
        }

        /// <summary>
        /// History search, forwarded exactly as bound.
        /// </summary>
        public async Task<JsonResult> ReceiptHistory(SearchHistoryQuery searchHistory)
        {

            var model = await mediator.Send(searchHistory);
            return Json(model);
        }
        #endregion

    #region Factor Commands

        #region AddSales


        /// <summary>
        /// Creates a sale document from the posted SaleModel. Only its Model property is copied
        /// into the command, so any other SaleModel values never reach the handler. HttpPost
        /// restricts the action to POST requests.
        /// </summary>
        [HttpPost]
        [DisableRateLimiting]
        public async Task<IActionResult> AddSale(SaleModel modelpost)
        {
            var command = new CreateSaleDocumentCommand
            {
                Model = modelpost.Model
            };
            var result = await mediator.Send(command);
            return new JsonActionResult(result);
        }

        #endregion
        #region FactorOperation

        /// <summary>
        /// Same shape as AddSale but sends the operation command, so one posted SaleModel shape can
        /// drive either handler.
        /// </summary>
        [HttpPost]
        [DisableRateLimiting]
        public async Task<IActionResult> AddFactorOperation(SaleModel modelpost)
        {
            var command = new CreateSaleDocumentOperationCommand
            {
                Model = modelpost.Model
            };
            var result = await mediator.Send(command);
            return new JsonActionResult(result);
        }



        /// <summary>
        /// Binds the state-change command directly from the request and returns the handler result
        /// wrapped in JsonActionResult.
        /// </summary>
        [HttpPost]
        [DisableRateLimiting]
        public async Task<IActionResult> ChangeDocumentState(ChangeDocumentStateCommand command)
        {
            var result = await mediator.Send(command);
            return new JsonActionResult(result);
        }
        #endregion

        #region CancelByFiscalYear
        /// <summary>
        /// Reads the request body as JSON through FromBody and copies only Model into the insert
        /// request. The ByForm variant below instead binds form fields straight into its command.
        /// </summary>
        [HttpPost]
        [DisableRateLimiting]
        public async Task<IActionResult> SaleDocumentCancelFiscalYearInsert([FromBody] SaleDocumentCancelFiscalYearRequest request)
        {
            var command = new SaleDocumentCancelFiscalYearInsertRequest()
            {
                Model = request.Model
            };

            var result = await mediator.Send(command);

            return new JsonActionResult(result);
        }

        /// <summary>
        /// Form-bound counterpart of SaleDocumentCancelFiscalYearInsert; the command is sent
        /// exactly as bound.
        /// </summary>
        [HttpPost]
        [DisableRateLimiting]
        public async Task<IActionResult> SaleDocumentCancelFiscalYearInsertByForm(SaleDocumentCancelFiscalYearInsertByFormCommand command)
        {
            var result = await mediator.Send(command);

            return new JsonActionResult(result);
        }

        #endregion

        #region OrganizeDocument
        /// <summary>
        /// Sends the organize command as bound; it accepts POST only and is exempt from rate
        /// limiting.
        /// </summary>
        [HttpPost]
        [DisableRateLimiting]
        public async Task<IActionResult> OrganizeDocuments(OrganizeDocumentsCommand command)
        {
            var result = await mediator.Send(command);
            return new JsonActionResult(result);
        }

        /// <summary>
        /// Lists cancel-by-fiscal-year records. It has no verb attribute, so unlike the commands
        /// around it, it answers any HTTP method.
        /// </summary>
        [DisableRateLimiting]
        public async Task<JsonResult> GetListCancelFiscalYearForm(SaleDocumentCancelFiscalYearQuery query)
        {
            var result = await mediator.Send(query);
            var jsonResult = Json(result);
            return jsonResult;
        }
        #endregion
        #region TaxPayersCanceled
        /// <summary>
        /// JSON-body insert built like SaleDocumentCancelFiscalYearInsert: only Model is copied
        /// into the tax-payers-canceled insert request.
        /// </summary>
        [HttpPost]
        [DisableRateLimiting]
        public async Task<IActionResult> SaleDocumentTaxPayersCanceledInsert([FromBody] SaleDocumentTaxPayersCanceledRequest request)
        {
            var command = new SaleDocumentTaxPayersCanceledInsertRequest()
            {
                Model = request.Model
            };

            var result = await mediator.Send(command);

            return new JsonActionResult(result);
        }
        #endregion

    #endregion

    #region FitchFactor

    /// <summary>
    /// This fetch and the two below send the bound query and return the handler result as JSON,
    /// with no session values applied.
    /// </summary>
    public async Task<JsonResult> GetSaleDocument(GetDocumentIdQuery query)
    {
        var result = await mediator.Send(query);
        return Json(result);
    }

    public async Task<JsonResult> GetSaleDocumentCancelFiscalYear(GetSaleDocumentCancelFiscalYearQuery query)
    {
        var result = await mediator.Send(query);
        return Json(result);
    }

    public async Task<JsonResult> GetSaleDocumentTaxPayersCanceled(GetSaleDocumentTaxPayersCanceledQuery query)
    {
        var result = await mediator.Send(query);
        return Json(result);
    }
    #endregion

    #region SaleCustomerProductMapping
 
    /// <summary>
    /// Customer-product mapping list, forwarded as bound.
    /// </summary>
    public async Task<JsonResult> GetSaleCustomerProductMappingAll(GetSaleCustomerProductMappingAllQuery getSaleCustomerProductMapping)
    {
        var result = await mediator.Send(getSaleCustomerProductMapping);
        return Json(result);
    }
  
    /// <summary>
    /// Product price search, forwarded as bound.
    /// </summary>
    public async Task<JsonResult> SaleProductPriceSearch(GetAllSaleProductPriceSearchQuery query)
    {
        var result = await mediator.Send(query);
        return Json(result);
    }
    #endregion

    #region Import Excel Mapping 
    /// <summary>
    /// Creates customer-product mappings from the bound command; POST only.
    /// </summary>
    [HttpPost]
    [DisableRateLimiting]
    public async Task<IActionResult> AddSaleCustomerProductMapping(SaleCustomerProductMappingCreateCommand command)
    { 
        var result = await mediator.Send(command);        
        return new JsonActionResult(result);
    }

    /// <summary>
    /// Deletes mappings in a batch. Unlike the create action it has no HttpPost attribute, so any
    /// HTTP method reaches it.
    /// </summary>
    public async Task<IActionResult> SaleCustomerProductMappingDeleteList(SaleCustomerProductMappingDeleteListCommand command)
    {
        var result = await mediator.Send(command);
        return new JsonActionResult(result);
    }

   
   
    #endregion

    #region SaleCustomerPrice   

    /// <summary>
    /// Renders the price page with a preloaded list; the view's model is the result's Data.
    /// </summary>
    [DisableRateLimiting]
    public async Task<IActionResult> SaleCustomerPrice()
    {
        // Both bounds are the same string built from DateTime.Now. Year, month and day are each
        // prefixed with "0" and joined with "/", so a month of 3 contributes "/03".
        var result = await mediator.Send(new GetSaleCustomersPriceListQuery
        {
            FromDate = "0" + DateTime.Now.Year + "/0" + DateTime.Now.Month + "/0" + DateTime.Now.Day,
            ToDate = "0" + DateTime.Now.Year + "/0" + DateTime.Now.Month + "/0" + DateTime.Now.Day
        });

        return View(result.Data);
    }
    /// <summary>
    /// Sale customer list for the price screen, sent as bound.
    /// </summary>
    public async Task<JsonResult> SaleCustomerPriceGetAllList(GetAllSaleCustomersQuery query)
    {
        var result = await mediator.Send(query);
        var jsonResult = Json(result);
        return jsonResult;
    }

    /// <summary>
    /// Same price-list query the page preloads, but with dates supplied by the client.
    /// </summary>
    public async Task<JsonResult> SaleCustomerPriceGetList(GetSaleCustomersPriceListQuery query)
    {
        var result = await mediator.Send(query);
        var jsonResult = Json(result);
        return jsonResult;
    }

    /// <summary>
    /// Customer list variant for price transfer, forwarded as bound.
    /// </summary>
    public async Task<JsonResult> SaleCustomerPriceGetAllListForTransferPrice(SaleCustomerPriceGetAllListForTransferPriceQuery query)
    {
        var result = await mediator.Send(query);
        var jsonResult = Json(result);
        return jsonResult;
    }

    /// <summary>
    /// Transfers prices with the bound command. Like the other price commands below, it is POST
    /// only and exempt from rate limiting.
    /// </summary>
    [HttpPost]
    [DisableRateLimiting]
    public async Task<IActionResult> SaleCustomerPriceTransfer(SaleCustomerPriceTransferCommand command)
    {
        var result = await mediator.Send(command);
        return new JsonActionResult(result);
    }

    [HttpPost]
    [DisableRateLimiting]
    public async Task<IActionResult> SaleCustomerPriceAdd(SaleCustomerPriceCreateCommand command)
    {
        var result = await mediator.Send(command);
        return new JsonActionResult(result);
    }

    /// <summary>
    /// Deletes a list of prices. SaleCustomerPriceDeleteById below removes a single price through a
    /// different command type.
    /// </summary>
    [HttpPost]
    [DisableRateLimiting]
    public async Task<IActionResult> SaleCustomerPriceDelete(SaleCustomerPriceDeleteListCommand command)
    {
        var result = await mediator.Send(command);
        return new JsonActionResult(result);
    }

    [HttpPost]
    [DisableRateLimiting]
    public async Task<IActionResult> SaleCustomerPriceDeleteById(SaleCustomerPriceDeleteCommand command)
    {
        var result = await mediator.Send(command);
        return new JsonActionResult(result);
    }

    /// <summary>
    /// Updates one price from the bound command and returns the handler result as JsonActionResult.
    /// </summary>
    [HttpPost]
    [DisableRateLimiting]
    public async Task<IActionResult> SaleCustomerPriceUpdate(UpdateSaleCustomersPriceCommand command)
    {
        var result = await mediator.Send(command);
        return new JsonActionResult(result);
    }  

    /// <summary>
    /// Fetches one price by the bound id query.
    /// </summary>
    public async Task<JsonResult> SaleCustomerPriceGetById(GetSaleCustomerPriceByIdQuery query)
    {
        var result = await mediator.Send(query);
        return Json(result);
    }
    #endregion

    #region InventoryAudit        
    /// <summary>
    /// Marks the fiscal year's audit rows as being updated for the given product and date, then
    /// reads the row back and returns it with success=true. The two steps run as separate
    /// statements on separate connections, so another request can change the row between them.
    /// </summary>
    public async Task<IActionResult> UpdateInventory(string dateUpdate, string currentProduct)
    {
        InventoryAudit? inventoryAudit = new InventoryAudit();
        // Convert.ToInt32 turns a missing session value into 0 instead of throwing. An absent
        // MainSaleCustomer, HSCId or FiscalYearId therefore becomes 0, and with FiscalYear 0 the
        // UPDATE matches only rows stored with year 0.
        int saleCustomerId = Convert.ToInt32(HttpContext.Session.GetString("MainSaleCustomer"));
        int resetHSCId = Convert.ToInt32(HttpContext.Session.GetString("HSCId"));
        int currentFiscalYear = Convert.ToInt32(HttpContext.Session.GetString("FiscalYearId"));

        try
        {
            using SqlConnection sqlConnection1 = new SqlConnection(configuration.GetConnectionString("DefaultConnection"));
            SqlCommand cmd = new SqlCommand();
            cmd.CommandType = CommandType.Text;
            cmd.Connection = sqlConnection1;


            // The UPDATE hits every row with this FiscalYear. It forces ExpertID and CompanyID to
            // 0, FinalState and FistTime to 0 and UpdateProduct to 1. DateTimeUpdate is stamped by
            // getdate(), using the database server's clock rather than the web server's.
            cmd.CommandText = "UPDATE Sale_InventoryAudit "
            + " SET DateUpdate= @DateUpdate, "
            + " DateTimeUpdate=getdate(), "
            + " CurrentProduct= @CurrentProduct, "
            + " MainSaleCustomerId= @MainSaleCustomerId, "
            + " ExpertID= 0, "
            + " BranchID= @BranchID, "
            + " CompanyID= 0, "
            + " FinalState=0, "
            + " FistTime=0, "
            + " UpdateProduct=1, "
            + " UpdateState= 'در حال اعمال تغییرات پایانی'"
            + " WHERE FiscalYear= @FiscalYear";
            // Null arguments are sent as empty strings, so this action never sets DateUpdate or
            // CurrentProduct to NULL.
            cmd.Parameters.AddWithValue("@DateUpdate", dateUpdate ?? "");
            cmd.Parameters.AddWithValue("@CurrentProduct", currentProduct ?? "");
            cmd.Parameters.AddWithValue("@MainSaleCustomerId", saleCustomerId);
            cmd.Parameters.AddWithValue("@BranchID", resetHSCId);
            cmd.Parameters.AddWithValue("@FiscalYear", currentFiscalYear);


            // The connection opens only after the command is fully built. The using declaration
            // closes it when the try block ends.
            sqlConnection1.Open();

            await cmd.ExecuteNonQueryAsync();
        }
        catch (Exception ex)
        {
            // Any failure, including a connection error, is rethrown as AppException carrying only
            // the original message.
            throw new AppException(ex.Message);
        }


        try
        {
            using SqlConnection sqlConnection1 = new SqlConnection(configuration.GetConnectionString("DefaultConnection"));
            SqlCommand cmd = new SqlCommand();
            cmd.CommandType = CommandType.Text;
            cmd.Connection = sqlConnection1;


            // select * is mapped by column position below, so the indexes depend on the table's
            // column order.
            cmd.CommandText = "select * from Sale_InventoryAudit "
            + " where FiscalYear = @FiscalYear";
            cmd.Parameters.AddWithValue("@FiscalYear", currentFiscalYear);


            sqlConnection1.Open();

            SqlDataReader reader = await cmd.ExecuteReaderAsync();


            // Each row overwrites the same object, so when several rows share the year the last
            // one read wins. With no rows, the freshly constructed InventoryAudit is returned.
            while (reader.Read())
            {
                inventoryAudit.ID = (int)reader[0];
                // Columns read without an IsDBNull check must be non-NULL and of exactly the cast
                // type; otherwise the InvalidCastException surfaces as AppException.
                inventoryAudit.DateRegister = (string)reader[1];
                inventoryAudit.DateUpdate = (string)reader[2];
                inventoryAudit.DateTimeUpdate = (DateTime)reader[3];
                inventoryAudit.FiscalYear = reader.IsDBNull(4) ? 0 : (int)reader[4];
                inventoryAudit.StartDate = (string)reader[5];
                inventoryAudit.EndDate = (string)reader[6];
                inventoryAudit.StartTime = (string)reader[7];
                inventoryAudit.EndTime = (string)reader[8];
                inventoryAudit.UpdateState = (string)reader[9];
                inventoryAudit.CurrentProduct = reader.IsDBNull(10) ? "" : (string)reader[10];
                inventoryAudit.LastUpdateDateTimeFCE = reader.IsDBNull(11) ? "" : (string)reader[11];
                // NULL FinalState and FistTime stay null here, while a NULL UpdateProduct becomes
                // false.
                inventoryAudit.FinalState = reader.IsDBNull(12) ? (bool?)null : reader.GetBoolean(12);
                inventoryAudit.MainSaleCustomerId = reader.IsDBNull(13) ? 0 : (int)reader[13];
                inventoryAudit.ExpertID = reader.IsDBNull(14) ? 0 : (int)reader[14];
                inventoryAudit.BranchID = reader.IsDBNull(15) ? 0 : (int)reader[15];
                inventoryAudit.CompanyID = reader.IsDBNull(16) ? 0 : (int)reader[16];
                inventoryAudit.FistTime = reader.IsDBNull(17) ? (bool?)null : reader.GetBoolean(17);
                inventoryAudit.UpdateProduct = reader.IsDBNull(18) ? false : reader.GetBoolean(18);
            }


        }
        catch (Exception ex)
        {
            throw new AppException(ex.Message);
        }


        // Serializes as an object with success and inventoryAudit. Every failure above throws
        // first, so success is true whenever this line is reached.
        return Json(new { success = true, inventoryAudit });


    }

    /// <summary>
    /// Same UPDATE as UpdateInventory except that UpdateProduct is left unchanged and a different
    /// status text is written. No read-back follows; only success=true is returned.
    /// </summary>
    public async Task<IActionResult> ApplyChanges(string dateUpdate, string currentProduct)
    {
        int saleCustomerId = Convert.ToInt32(HttpContext.Session.GetString("MainSaleCustomer"));
        int resetHSCId = Convert.ToInt32(HttpContext.Session.GetString("HSCId"));
        int currentFiscalYear = Convert.ToInt32(HttpContext.Session.GetString("FiscalYearId"));

        try
        {
            using SqlConnection sqlConnection1 = new SqlConnection(configuration.GetConnectionString("DefaultConnection"));
            SqlCommand cmd = new SqlCommand();
            cmd.CommandType = CommandType.Text;
            cmd.Connection = sqlConnection1;


            cmd.CommandText = "UPDATE Sale_InventoryAudit "
            + " SET DateUpdate= @DateUpdate, "
            + " DateTimeUpdate=getdate(), "
            + " CurrentProduct= @CurrentProduct, "
            + " MainSaleCustomerId= @MainSaleCustomerId, "
            + " ExpertID= 0, "
            + " BranchID= @BranchID, "
            + " CompanyID= 0, "
            + " FinalState=0, "
            + " FistTime=0, "
            + " UpdateState= 'در حال اعمال تغییرات ...'"
            + " WHERE FiscalYear= @FiscalYear";
            cmd.Parameters.AddWithValue("@DateUpdate", dateUpdate ?? "");
            cmd.Parameters.AddWithValue("@CurrentProduct", currentProduct ?? "");
            cmd.Parameters.AddWithValue("@MainSaleCustomerId", saleCustomerId);
            cmd.Parameters.AddWithValue("@BranchID", resetHSCId);
            cmd.Parameters.AddWithValue("@FiscalYear", currentFiscalYear);


            sqlConnection1.Open();

            await cmd.ExecuteNonQueryAsync();
        }
        catch (Exception ex)
        {
            throw new AppException(ex.Message);
        }

        return Json(new { success = true });
    }

    [HttpPost]
    [DisableRateLimiting]
    public async Task<IActionResult> UpdateStockAS(UpdateStockRequest request)
    {
        // A fresh command is built from the post, keeping only DateReset and ProductCode; the two
        // flags are then set from the product code. Afterwards FistTime and UpdateProduct are
        // cleared on the year's audit rows.
        var command = new UpdateStockRequest()
        {
            DateReset = request.DateReset,
            ProductCode = request.ProductCode,
        };

        try
        {
            // The null format provider means the current culture is used. A missing FiscalYearId
            // becomes 0.
            int currentFiscalYear = Convert.ToInt32(HttpContext.Session.GetString("FiscalYearId"), null);

            // ProductCode 99999 selects FirsrTime=true with UpdateProduct=false; any other code
            // selects the opposite pair. Exactly one of the two flags is therefore true.
            if (request.ProductCode == 99999)
            {
                command.FirsrTime = true;
                command.UpdateProduct = false;
            }
            else
            {
                command.FirsrTime = false;
                command.UpdateProduct = true;
            }

            // The SQL reset below runs only after this send returns. If the handler throws, the
            // stored flags keep their earlier values.
            var result = await mediator.Send(command);

            

            try
            {
                using SqlConnection sqlConnection1 = new SqlConnection(configuration.GetConnectionString("DefaultConnection"));
                SqlCommand cmd = new SqlCommand();
                cmd.CommandType = CommandType.Text;
                cmd.Connection = sqlConnection1;


                // Clears both flags on every audit row of the fiscal year, whichever flag the
                // command used.
                cmd.CommandText = "UPDATE Sale_InventoryAudit "
                + " SET FistTime=0, UpdateProduct=0"
                + " where FiscalYear=@FiscalYear";
                cmd.Parameters.AddWithValue("@FiscalYear", currentFiscalYear);

                sqlConnection1.Open();
                await cmd.ExecuteNonQueryAsync();

            }
            catch (Exception ex)
            {
                throw new AppException(ex.Message);
            }

            return new JsonActionResult(result);

        }
        catch (Exception)
        {
            // This outer catch also catches the AppException thrown by the inner catch. Every
            // failure in this action therefore leaves as an AppException with no message.
            throw new AppException();
        }
    }

    /// <summary>
    /// Sends an empty CheckTaxPayersServerTimeCommand; nothing from the request or session is
    /// passed in.
    /// </summary>
    public async Task<IActionResult> CheckTaxPayersServerTime()
    {
        CheckTaxPayersServerTimeCommand command=new CheckTaxPayersServerTimeCommand();   
        var result = await mediator.Send(command);
        return new JsonActionResult(result);
    }

    /// <summary>
    /// Sets FinalState=0 with a new timestamp and status text on the year's audit rows. FistTime,
    /// UpdateProduct and the other columns are left as they are.
    /// </summary>
    public async Task<IActionResult> UpdateInventoryFinalStateChanged()
    {
        int currentFiscalYear = Convert.ToInt32(HttpContext.Session.GetString("FiscalYearId"), null);


        try
        {
            using SqlConnection sqlConnection1 = new SqlConnection(configuration.GetConnectionString("DefaultConnection"));
            SqlCommand cmd = new SqlCommand();
            cmd.CommandType = CommandType.Text;
            cmd.Connection = sqlConnection1;



            cmd.CommandText = "UPDATE Sale_InventoryAudit "
            + " SET FinalState=0,"
            + " DateTimeUpdate=getdate(),"
            + " UpdateState= 'در حال ثبت تغییرات پایانی'"
            + " where FiscalYear=@FiscalYear";
            cmd.Parameters.AddWithValue("@FiscalYear", currentFiscalYear);

            sqlConnection1.Open();
            await cmd.ExecuteNonQueryAsync();

        }
        catch (Exception ex)
        {
            throw new AppException(ex.Message);
        }


        return Json(new { success = true });


    }

    /// <summary>
    /// Sets FinalState=1, clears LastUpdateDateTimeFCE to NULL and writes a waiting status text.
    /// PausUpdateInventory writes the same columns and differs only in its status text.
    /// </summary>
    public async Task<IActionResult> EndUpdateInventory()
    {

        int currentFiscalYear = Convert.ToInt32(HttpContext.Session.GetString("FiscalYearId"), null);


        try
        {
            using SqlConnection sqlConnection1 = new SqlConnection(configuration.GetConnectionString("DefaultConnection"));
            SqlCommand cmd = new SqlCommand();
            cmd.CommandType = CommandType.Text;
            cmd.Connection = sqlConnection1;



            cmd.CommandText = "UPDATE Sale_InventoryAudit "
            + " SET FinalState=1,"
            + " DateTimeUpdate=getdate(),"
            + " LastUpdateDateTimeFCE=null,"
            + " UpdateState= 'در انتظار به روزرسانی'"
            + " where FiscalYear=@FiscalYear";
            cmd.Parameters.AddWithValue("@FiscalYear", currentFiscalYear);

            sqlConnection1.Open();
            await cmd.ExecuteNonQueryAsync();

        }
        catch (Exception ex)
        {
            throw new AppException(ex.Message);
        }

        return Json(new { success = true });
    }

    /// <summary>
    /// Writes the same columns as EndUpdateInventory, but with a pause status text.
    /// </summary>
    public async Task<IActionResult> PausUpdateInventory()
    {
        int currentFiscalYear = Convert.ToInt32(HttpContext.Session.GetString("FiscalYearId"), null);

        try
        {
            using SqlConnection sqlConnection1 = new SqlConnection(configuration.GetConnectionString("DefaultConnection"));
            SqlCommand cmd = new SqlCommand();
            cmd.CommandType = CommandType.Text;
            cmd.Connection = sqlConnection1;



            cmd.CommandText = "UPDATE Sale_InventoryAudit "
            + " SET FinalState=1,"
            + " DateTimeUpdate=getdate(),"
            + " LastUpdateDateTimeFCE=null,"
            + " UpdateState= 'مکث در بروزرسانی'"
            + " where fiscalyear=@FiscalYear";
            cmd.Parameters.AddWithValue("@FiscalYear", currentFiscalYear);

            sqlConnection1.Open();
            await cmd.ExecuteNonQueryAsync();

        }
        catch (Exception ex)
        {
            throw new AppException(ex.Message);
        }

        return Json(new { success = true });

    }

    /// <summary>
    /// Snapshots the fiscal year's audit row into InventoryResetAuditCreateCommand and sends it.
    /// Only then does it delete that year's rows from Sale_InventoryAudit, Sale_InventoryProduct
    /// and Sale_InventoryStore. The deletes run one by one on separate connections without a
    /// transaction, so if one fails, earlier deletes stay applied and later ones never run.
    /// </summary>
    public async Task<IActionResult> ResetInventory()
    {

        int currentFiscalYear = Convert.ToInt32(HttpContext.Session.GetString("FiscalYearId"), null);
        // HSCId becomes the BranchID written into the snapshot; a missing value gives 0.
        int residetHSCId = Convert.ToInt32(HttpContext.Session.GetString("HSCId"), null);

        // If no row exists for the year, this default object is what gets copied into the command.
        InventoryAudit? inventoryAudit = new InventoryAudit();
        try
        {
            using SqlConnection sqlConnection1 = new SqlConnection(configuration.GetConnectionString("DefaultConnection"));
            SqlCommand cmd = new SqlCommand();
            cmd.CommandType = CommandType.Text;
            cmd.Connection = sqlConnection1;


            cmd.CommandText = "select * from Sale_InventoryAudit "
            + " where FiscalYear = @FiscalYear";
            cmd.Parameters.AddWithValue("@FiscalYear", currentFiscalYear);

            sqlConnection1.Open();

            SqlDataReader reader = await cmd.ExecuteReaderAsync();

            while (reader.Read())
            {
                inventoryAudit.ID = (int)reader[0];
                inventoryAudit.DateRegister = (string)reader[1];
                inventoryAudit.DateUpdate = (string)reader[2];
                inventoryAudit.DateTimeUpdate = (DateTime)reader[3];
                inventoryAudit.FiscalYear = reader.IsDBNull(4) ? 0 : (int)reader[4];
                inventoryAudit.StartDate = (string)reader[5];
                inventoryAudit.EndDate = (string)reader[6];
                inventoryAudit.StartTime = (string)reader[7];
                inventoryAudit.EndTime = (string)reader[8];
                inventoryAudit.UpdateState = (string)reader[9];
                inventoryAudit.CurrentProduct = reader.IsDBNull(10) ? "" : (string)reader[10];
                inventoryAudit.LastUpdateDateTimeFCE = reader.IsDBNull(11) ? "" : (string)reader[11];
                // Unlike the other readers, a NULL FinalState, FistTime or UpdateProduct becomes
                // false here, and the values are unboxed with casts instead of GetBoolean.
                inventoryAudit.FinalState = reader.IsDBNull(12) ? false : (bool)reader[12];
                inventoryAudit.MainSaleCustomerId = reader.IsDBNull(13) ? 0 : (int)reader[13];
                inventoryAudit.ExpertID = reader.IsDBNull(14) ? 0 : (int)reader[14];
                inventoryAudit.BranchID = reader.IsDBNull(15) ? 0 : (int)reader[15];
                inventoryAudit.CompanyID = reader.IsDBNull(16) ? 0 : (int)reader[16];
                inventoryAudit.FistTime = reader.IsDBNull(17) ? false : (bool)reader[17];
                inventoryAudit.UpdateProduct = reader.IsDBNull(18) ? false : (bool)reader[18];

            }
        }
        catch (Exception ex)
        {
            throw new AppException(ex.Message);
        }


        // The stored expert, branch and company are not kept: before copying they are replaced
        // with 0, the session branch and 0.
        inventoryAudit.ExpertID = 0;
        inventoryAudit.BranchID = residetHSCId;
        inventoryAudit.CompanyID = 0;


        // Copies the row into the command field by field. The command type is named by its full
        // namespace because no using directive imports it.
        var command = new RENNOTIA.Valtelix.Application.Features.Store.Commands.Create.InventoryResetAuditCreateCommand();
        command.ID = inventoryAudit.ID;
        command.DateRegister = inventoryAudit.DateRegister;
        command.DateUpdate = inventoryAudit.DateUpdate;
        command.DateTimeUpdate = inventoryAudit.DateTimeUpdate;
        command.FiscalYear = inventoryAudit.FiscalYear;
        command.StartDate = inventoryAudit.StartDate;
        command.EndDate = inventoryAudit.EndDate;
        command.StartTime = inventoryAudit.StartTime;
        command.EndTime = inventoryAudit.EndTime;
        command.UpdateState = inventoryAudit.UpdateState;
        command.CurrentProduct = inventoryAudit.CurrentProduct;
        command.LastUpdateDateTimeFCE = inventoryAudit.LastUpdateDateTimeFCE;
        // The == true comparison turns a nullable flag into a plain bool, so both null and false
        // become false.
        command.FinalState = inventoryAudit.FinalState == true;
        command.ExpertID = inventoryAudit.ExpertID;
        command.BranchID = inventoryAudit.BranchID;
        command.CompanyID = inventoryAudit.CompanyID;
        command.FistTime = inventoryAudit.FistTime == true;
        command.UpdateProduct = inventoryAudit.UpdateProduct == true;

        // If this send throws, nothing below runs and no rows are deleted.
        var results = await mediator.Send(command);



        try
        {
            using SqlConnection sqlConnection1 = new SqlConnection(configuration.GetConnectionString("DefaultConnection"));
            SqlCommand cmd = new SqlCommand();
            cmd.CommandType = CommandType.Text;
            cmd.Connection = sqlConnection1;


            // Deletes the audit rows for the year, so a later read for this year finds nothing.
            cmd.CommandText = "Delete Sale_InventoryAudit "
            + " where FiscalYear=@FiscalYear";
            cmd.Parameters.AddWithValue("@FiscalYear", currentFiscalYear);

            sqlConnection1.Open();
            await cmd.ExecuteNonQueryAsync();

        }
        catch (Exception ex)
        {
            throw new AppException(ex.Message);
        }
        try
        {
            using SqlConnection sqlConnection1 = new SqlConnection(configuration.GetConnectionString("DefaultConnection"));
            SqlCommand cmd = new SqlCommand();
            cmd.CommandType = CommandType.Text;
            cmd.Connection = sqlConnection1;


            // Next removes the year's Sale_InventoryProduct rows, on a new connection.
            cmd.CommandText = "Delete Sale_InventoryProduct "
            + " where FiscalYear=@FiscalYear";
            cmd.Parameters.AddWithValue("@FiscalYear", currentFiscalYear);

            sqlConnection1.Open();
            await cmd.ExecuteNonQueryAsync();

        }
        catch (Exception ex)
        {
            throw new AppException(ex.Message);
        }

        try
        {
            using SqlConnection sqlConnection1 = new SqlConnection(configuration.GetConnectionString("DefaultConnection"));
            SqlCommand cmd = new SqlCommand();
            cmd.CommandType = CommandType.Text;
            cmd.Connection = sqlConnection1;

            // Last removes the year's Sale_InventoryStore rows, again on its own connection.
            cmd.CommandText = "Delete Sale_InventoryStore "
            + " where FiscalYear=@FiscalYear";
            cmd.Parameters.AddWithValue("@FiscalYear", currentFiscalYear);

            sqlConnection1.Open();
            await cmd.ExecuteNonQueryAsync();

        }
        catch (Exception ex)
        {
            throw new AppException(ex.Message);
        }

        return Json(new { success = true });

    }

    /// <summary>
    /// Runs the same UPDATE and read-back against Sale_InventoryAudit as UpdateInventory, including
    /// UpdateProduct=1 and the same status text. It returns the row in the same JSON shape.
    /// </summary>
    public async Task<IActionResult> MovementInventory(string dateUpdate, string currentProduct)
    {
        InventoryAudit? inventoryAudit = new InventoryAudit();
        int saleCustomerId = Convert.ToInt32(HttpContext.Session.GetString("MainSaleCustomer"));
        int resetHSCId = Convert.ToInt32(HttpContext.Session.GetString("HSCId"));
        int currentFiscalYear = Convert.ToInt32(HttpContext.Session.GetString("FiscalYearId"));

        try
        {
            using SqlConnection sqlConnection1 = new SqlConnection(configuration.GetConnectionString("DefaultConnection"));
            SqlCommand cmd = new SqlCommand();
            cmd.CommandType = CommandType.Text;
            cmd.Connection = sqlConnection1;


            cmd.CommandText = "UPDATE Sale_InventoryAudit "
            + " SET DateUpdate= @DateUpdate, "
            + " DateTimeUpdate=getdate(), "
            + " CurrentProduct= @CurrentProduct, "
            + " MainSaleCustomerId=@MainSaleCustomerId, "
            + " ExpertID=0, "
            + " BranchID=@BranchID, "
            + " CompanyID=0, "
            + " FinalState=0, "
            + " FistTime=0, "
            + " UpdateProduct=1, "
            + " UpdateState= 'در حال اعمال تغییرات پایانی'"
            + " WHERE FiscalYear=@FiscalYear";
            cmd.Parameters.AddWithValue("@DateUpdate", dateUpdate ?? "");
            cmd.Parameters.AddWithValue("@CurrentProduct", currentProduct ?? "");
            cmd.Parameters.AddWithValue("@MainSaleCustomerId", saleCustomerId);
            cmd.Parameters.AddWithValue("@BranchID", resetHSCId);
            cmd.Parameters.AddWithValue("@FiscalYear", currentFiscalYear);


            sqlConnection1.Open();

            await cmd.ExecuteNonQueryAsync();
        }
        catch (Exception ex)
        {
            throw new AppException(ex.Message);
        }


        try
        {
            using SqlConnection sqlConnection1 = new SqlConnection(configuration.GetConnectionString("DefaultConnection"));
            SqlCommand cmd = new SqlCommand();
            cmd.CommandType = CommandType.Text;
            cmd.Connection = sqlConnection1;


            cmd.CommandText = "select * from Sale_InventoryAudit "
            + " where FiscalYear = @FiscalYear";
            cmd.Parameters.AddWithValue("@FiscalYear", currentFiscalYear);


            sqlConnection1.Open();

            SqlDataReader reader = await cmd.ExecuteReaderAsync();


            while (reader.Read())
            {
                inventoryAudit.ID = (int)reader[0];
                inventoryAudit.DateRegister = (string)reader[1];
                inventoryAudit.DateUpdate = (string)reader[2];
                inventoryAudit.DateTimeUpdate = (DateTime)reader[3];
                inventoryAudit.FiscalYear = reader.IsDBNull(4) ? 0 : (int)reader[4];
                inventoryAudit.StartDate = (string)reader[5];
                inventoryAudit.EndDate = (string)reader[6];
                inventoryAudit.StartTime = (string)reader[7];
                inventoryAudit.EndTime = (string)reader[8];
                inventoryAudit.UpdateState = (string)reader[9];
                inventoryAudit.CurrentProduct = reader.IsDBNull(10) ? "" : (string)reader[10];
                inventoryAudit.LastUpdateDateTimeFCE = reader.IsDBNull(11) ? "" : (string)reader[11];
                inventoryAudit.FinalState = reader.IsDBNull(12)? (bool?)null : reader.GetBoolean(12);
                inventoryAudit.MainSaleCustomerId = reader.IsDBNull(13) ? 0 : (int)reader[13];
                inventoryAudit.ExpertID = reader.IsDBNull(14) ? 0 : (int)reader[14];
                inventoryAudit.BranchID = reader.IsDBNull(15) ? 0 : (int)reader[15];
                inventoryAudit.CompanyID = reader.IsDBNull(16) ? 0 : (int)reader[16];
                inventoryAudit.FistTime = reader.IsDBNull(17) ? (bool?)null : reader.GetBoolean(17);
                inventoryAudit.UpdateProduct = reader.IsDBNull(18) ? false : reader.GetBoolean(18);
            }
        }
        catch (Exception ex)
        {
            throw new AppException(ex.Message);
        }

        return Json(new { success = true, inventoryAudit });
    }
    #endregion

    #region InventoryView        
    /// <summary>
    /// Counterpart of UpdateInventory that targets Inventory_Audit_View instead of
    /// Sale_InventoryAudit, with the same columns, values and status text.
    /// </summary>
    public async Task<IActionResult> UpdateInventoryView(string dateUpdate, string currentProduct)
    {
        InventoryAudit? inventoryAudit = new InventoryAudit();
        int saleCustomerId = Convert.ToInt32(HttpContext.Session.GetString("MainSaleCustomer"));
        int resetHSCId = Convert.ToInt32(HttpContext.Session.GetString("HSCId"));
        int currentFiscalYear = Convert.ToInt32(HttpContext.Session.GetString("FiscalYearId"));

        try
        {
            using SqlConnection sqlConnection1 = new SqlConnection(configuration.GetConnectionString("DefaultConnection"));
            SqlCommand cmd = new SqlCommand();
            cmd.CommandType = CommandType.Text;
            cmd.Connection = sqlConnection1;


            cmd.CommandText = "UPDATE Inventory_Audit_View "
            + " SET DateUpdate= @DateUpdate, "
            + " DateTimeUpdate=getdate(), "
            + " CurrentProduct= @CurrentProduct, "
            + " MainSaleCustomerId= @MainSaleCustomerId, "
            + " ExpertID= 0, "
            + " BranchID= @BranchID, "
            + " CompanyID= 0, "
            + " FinalState=0, "
            + " FistTime=0, "
            + " UpdateProduct=1, "
            + " UpdateState= 'در حال اعمال تغییرات پایانی'"
            + " WHERE FiscalYear= @FiscalYear";
            cmd.Parameters.AddWithValue("@DateUpdate", dateUpdate ?? "");
            cmd.Parameters.AddWithValue("@CurrentProduct", currentProduct ?? "");
            cmd.Parameters.AddWithValue("@MainSaleCustomerId", saleCustomerId);
            cmd.Parameters.AddWithValue("@BranchID", resetHSCId);
            cmd.Parameters.AddWithValue("@FiscalYear", currentFiscalYear);


            sqlConnection1.Open();

            await cmd.ExecuteNonQueryAsync();
        }
        catch (Exception ex)
        {
            throw new AppException(ex.Message);
        }


        try
        {
            using SqlConnection sqlConnection1 = new SqlConnection(configuration.GetConnectionString("DefaultConnection"));
            SqlCommand cmd = new SqlCommand();
            cmd.CommandType = CommandType.Text;
            cmd.Connection = sqlConnection1;


            // The read-back uses select * with the same positional mapping as UpdateInventory, so
            // Inventory_Audit_View must expose its columns in that order.
            cmd.CommandText = "select * from Inventory_Audit_View "
            + " where FiscalYear = @FiscalYear";
            cmd.Parameters.AddWithValue("@FiscalYear", currentFiscalYear);


            sqlConnection1.Open();

            SqlDataReader reader = await cmd.ExecuteReaderAsync();


            while (reader.Read())
            {
                inventoryAudit.ID = (int)reader[0];
                inventoryAudit.DateRegister = (string)reader[1];
                inventoryAudit.DateUpdate = (string)reader[2];
                inventoryAudit.DateTimeUpdate = (DateTime)reader[3];
                inventoryAudit.FiscalYear = reader.IsDBNull(4) ? 0 : (int)reader[4];
                inventoryAudit.StartDate = (string)reader[5];
                inventoryAudit.EndDate = (string)reader[6];
                inventoryAudit.StartTime = (string)reader[7];
                inventoryAudit.EndTime = (string)reader[8];
                inventoryAudit.UpdateState = (string)reader[9];
                inventoryAudit.CurrentProduct = reader.IsDBNull(10) ? "" : (string)reader[10];
                inventoryAudit.LastUpdateDateTimeFCE = reader.IsDBNull(11) ? "" : (string)reader[11];
                inventoryAudit.FinalState = reader.IsDBNull(12) ? (bool?)null : reader.GetBoolean(12);
                inventoryAudit.MainSaleCustomerId = reader.IsDBNull(13) ? 0 : (int)reader[13];
                inventoryAudit.ExpertID = reader.IsDBNull(14) ? 0 : (int)reader[14];
                inventoryAudit.BranchID = reader.IsDBNull(15) ? 0 : (int)reader[15];
                inventoryAudit.CompanyID = reader.IsDBNull(16) ? 0 : (int)reader[16];
                inventoryAudit.FistTime = reader.IsDBNull(17) ? (bool?)null : reader.GetBoolean(17);
                inventoryAudit.UpdateProduct = reader.IsDBNull(18) ? false : reader.GetBoolean(18);
            }


        }
        catch (Exception ex)
        {
            throw new AppException(ex.Message);
        }


        return Json(new { success = true, inventoryAudit });
    }
    /// <summary>
    /// Inventory_Audit_View counterpart of ApplyChanges: same columns and status text,
    /// UpdateProduct untouched, no read-back.
    /// </summary>
    public async Task<IActionResult> ApplyChangesView(string dateUpdate, string currentProduct)
    {
        int saleCustomerId = Convert.ToInt32(HttpContext.Session.GetString("MainSaleCustomer"));
        int resetHSCId = Convert.ToInt32(HttpContext.Session.GetString("HSCId"));
        int currentFiscalYear = Convert.ToInt32(HttpContext.Session.GetString("FiscalYearId"));

        try
        {
            using SqlConnection sqlConnection1 = new SqlConnection(configuration.GetConnectionString("DefaultConnection"));
            SqlCommand cmd = new SqlCommand();
            cmd.CommandType = CommandType.Text;
            cmd.Connection = sqlConnection1;


            cmd.CommandText = "UPDATE Inventory_Audit_View "
            + " SET DateUpdate= @DateUpdate, "
            + " DateTimeUpdate=getdate(), "
            + " CurrentProduct= @CurrentProduct, "
            + " MainSaleCustomerId= @MainSaleCustomerId, "
            + " ExpertID= 0, "
            + " BranchID= @BranchID, "
            + " CompanyID= 0, "
            + " FinalState=0, "
            + " FistTime=0, "
            + " UpdateState= 'در حال اعمال تغییرات ...'"
            + " WHERE FiscalYear= @FiscalYear";
            cmd.Parameters.AddWithValue("@DateUpdate", dateUpdate ?? "");
            cmd.Parameters.AddWithValue("@CurrentProduct", currentProduct ?? "");
            cmd.Parameters.AddWithValue("@MainSaleCustomerId", saleCustomerId);
            cmd.Parameters.AddWithValue("@BranchID", resetHSCId);
            cmd.Parameters.AddWithValue("@FiscalYear", currentFiscalYear);


            sqlConnection1.Open();

            await cmd.ExecuteNonQueryAsync();
        }
        catch (Exception ex)
        {
            throw new AppException(ex.Message);
        }

        return Json(new { success = true });
    }

    [HttpPost]
    [DisableRateLimiting]
    public async Task<IActionResult> UpdateStockASView(UpdateStockViewRequest request)
    {
        // Unlike UpdateStockAS, this view counterpart sets no flags on the command and runs no SQL
        // afterwards. Only DateReset and ProductCode are copied from the post.
        var command = new UpdateStockViewRequest()
        {
            DateReset = request.DateReset,
            ProductCode = request.ProductCode,
        };

        try
        {
            var result = await mediator.Send(command);


            return new JsonActionResult(result);

        }
        catch (Exception)
        {
            // Any failure from the send leaves as an AppException without the original message.
            throw new AppException();
        }
    }

    /// <summary>
    /// Inventory_Audit_View counterpart of EndUpdateInventory: FinalState=1, LastUpdateDateTimeFCE
    /// cleared and the waiting status text.
    /// </summary>
    public async Task<IActionResult> EndUpdateInventoryView()
    {

        int currentFiscalYear = Convert.ToInt32(HttpContext.Session.GetString("FiscalYearId"), null);


        try
        {
            using SqlConnection sqlConnection1 = new SqlConnection(configuration.GetConnectionString("DefaultConnection"));
            SqlCommand cmd = new SqlCommand();
            cmd.CommandType = CommandType.Text;
            cmd.Connection = sqlConnection1;



            cmd.CommandText = "UPDATE Inventory_Audit_View "
            + " SET FinalState=1,"
            + " DateTimeUpdate=getdate(),"
            + " LastUpdateDateTimeFCE=null,"
            + " UpdateState= 'در انتظار به روزرسانی'"
            + " where FiscalYear=@FiscalYear";
            cmd.Parameters.AddWithValue("@FiscalYear", currentFiscalYear);

            sqlConnection1.Open();
            await cmd.ExecuteNonQueryAsync();

        }
        catch (Exception ex)
        {
            throw new AppException(ex.Message);
        }

        return Json(new { success = true });
    }

    /// <summary>
    /// Inventory_Audit_View counterpart of PausUpdateInventory, writing FinalState=1, clearing
    /// LastUpdateDateTimeFCE and setting its own pause status text.
    /// </summary>
    public async Task<IActionResult> PausUpdateInventoryView()
    {
        int currentFiscalYear = Convert.ToInt32(HttpContext.Session.GetString("FiscalYearId"), null);

        try
        {
            using SqlConnection sqlConnection1 = new SqlConnection(configuration.GetConnectionString("DefaultConnection"));
            SqlCommand cmd = new SqlCommand();
            cmd.CommandType = CommandType.Text;
            cmd.Connection = sqlConnection1;



            cmd.CommandText = "UPDATE Inventory_Audit_View "
            + " SET FinalState=1,"
            + " DateTimeUpdate=getdate(),"
            + " LastUpdateDateTimeFCE=null,"
            + " UpdateState= 'مکث در به روزرسانی'"
            + " where fiscalyear=@FiscalYear";
            cmd.Parameters.AddWithValue("@FiscalYear", currentFiscalYear);

            sqlConnection1.Open();
            await cmd.ExecuteNonQueryAsync();

        }
        catch (Exception ex)
        {
            throw new AppException(ex.Message);
        }

        return Json(new { success = true });

    }

    #endregion

    #region gridOrderLookup

    /// <summary>
    /// Paged grid query for the order lookup, forwarded exactly as bound.
    /// </summary>
    public async Task<JsonResult> FactorManagementGetList(GetSaleDocumentGridPagedQuery query)
    {
        var result = await mediator.Send(query);
        var jsonResult = Json(result);
        return jsonResult;
    }


    #endregion


    #region StoreListExpand

    /// <summary>
    /// Renders the view with no model and no ViewBag data; it is exempt from rate limiting.
    /// </summary>
    [DisableRateLimiting]
    public async Task<IActionResult> StoreListExpand()
    {
        return View();

    }
    #endregion

    #region PreCancel
    /// <summary>
    /// Pre-cancel list, exempt from rate limiting and forwarded as bound.
    /// </summary>
    [DisableRateLimiting]
    public async Task<JsonResult> SaleDocumentPreCancelList(SaleDocumentPreCancelGetListQuery query)
    {
        var result = await mediator.Send(query);
        var jsonResult = Json(result);
        return jsonResult;
    }


    public async Task<JsonResult> SaleDocumentPreCancelGetById(SaleDocumentPreCancelGetByIdQuery query)
    {
        var result = await mediator.Send(query);
        return Json(result);
    }

    /// <summary>
    /// Inserts a pre-cancel record. It returns plain Json rather than JsonActionResult and has no
    /// HttpPost attribute, so any HTTP method reaches it.
    /// </summary>
    public async Task<JsonResult> SaleDocumentPreCancelInsert(SaleDocumentPreCancelInsertCommand command)
    {
        var result = await mediator.Send(command);
        return Json(result);
    }
    #endregion
}
