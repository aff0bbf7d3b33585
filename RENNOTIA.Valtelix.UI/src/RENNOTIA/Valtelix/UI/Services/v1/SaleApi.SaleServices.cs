/*
 * HTTP POST endpoints on SaleApi for products with stock, serial-number lookups by store, customer
 * or serial, and tax-invoice actions. Each endpoint does its work inside a try block. On any
 * exception it builds an ErrorApiModel with the translated message, the exception text and an
 * error number, and returns RaiseError of the declared type. The serial lookups always cover the
 * logged-in fiscal year, from 00:00:00 on its first day to 23:59:59 on its last.
 */
using System.Threading.Tasks;
using Utils;
using Microsoft.AspNetCore.Mvc;
using RENNOTIA.Valtelix.Application.Features.Sale.Invoice.Commands;
using RENNOTIA.Valtelix.Application.Features.WareHouse.Product.Queries;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.UI.Utils;
using RENNOTIA.Valtelix.UI.Models;
using RENNOTIA.Valtelix.UI.Dal;
using RENNOTIA.Valtelix.Application.DTOs.Sale.TaxPayers;
using RENNOTIA.Valtelix.UI.Models.Sale;
using System.Text;
using System.IO;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Collections.Generic;
using System.Linq;
using Swashbuckle.AspNetCore.Annotations;
using System;
using RENNOTIA.Valtelix.UI.Dal.Attribute;
using System.Data;
using RENNOTIA.Valtelix.Application.Features.Sale.Document.Queries;
using ClosedXML.Excel;

namespace RENNOTIA.Valtelix.UI.Services.v1
{
    public partial class SaleApi : BaseApi
    {

        /// <summary>
        /// Gets one product page through the mediator, then runs a single stock query limited to
        /// that page. The stock query uses an IN list of the page's quoted product Ids, so its cost
        /// grows with page size rather than with the number of products.
        /// </summary>
        [HttpPost]
        public async Task<List<AllProductModel>> GetAllProduct([FromBody] GetAllProductParamModel model)
        {
            try
            {
                List<AllProductModel> result = new List<AllProductModel>();

                var response = await _mediator!.Send(new GetAllProductQuery()
                {
                    Filter = model.Filter,
                    PageNo = model.PageNo,
                    Sort = model.Sort
                });

                var data = response.Data.Result;                

                // The total across all pages is copied onto every row, as the grid expects.
                int count = response.Data.RecordCount;
                var filter = $" WHERE ProductId IN ({data.Select(x => $"'{x.Id}'").Join(",")})";
                // If the requested year converts to 0 or less, or cannot be read, the logged-in
                // year is used.
                var listStock = await _saleServices.GetProductStockGrpStoreAsync(null, string.Empty, model.Year.ToLong(-1) <= 0 ? LoginInfo!.CurrentYear : model.Year.ToLong(-1), filter);

                foreach (var item in data)
                {

                    AllProductModel productModel = new AllProductModel();
                    productModel.__RC = count;
                    productModel.Unit = item.UnitCode;
                    productModel.Tozihat = item.Summary;
                    productModel.Shenaseh = item.Id;
                    productModel.Sefaresh_Min = item.OrderCountDefault.ToInt();
                    productModel.Sefaresh_Max = item.OrderCountMax.ToInt();
                    productModel.Code = item.Code;
                    productModel.Code_grp = item.GroupCode;
                    productModel.NameGrp =  item.GroupName;
                    productModel.NameUnit = item.UnitName;
                    productModel.ParentCode = item.GroupCode;
                    productModel.IsServices = item.IsServices;
                    productModel.CanSale = item.CanSale;
                    productModel.Name = item.Name;
                    productModel.BuyPrice = item.BuyPrice.ToStringEmpty();
                    productModel.Gafaseh = item.Shelf;
                    productModel.Made = item.Made;
                    productModel.Model = item.Model;
                    productModel.Price = item.SalePrice.ToDecimal(0).ToString();
                    productModel.PicThumb = item.PicThumb.ToStringEmpty();


                    // Stock rows are matched to the product by converting ProductCode to a number
                    // and comparing it with the product Code. Codes that cannot be converted
                    // become -1.
                    var listStockFilter = listStock.FindAll(x => x.ProductCode.ToLong(-1) == productModel.Code);
                    List<StockModel> stockList = new List<StockModel>();

                    foreach (var stock in listStockFilter)
                    {
                        var stockModel = new StockModel();
                        stockModel.Count = stock.Amount;
                        stockModel.AnbarName = stock.StoreName;
                        stockModel.AnbarCode = stock.StoreCode;
                        stockModel.Code_Kala = stock.ProductCode.ToInt(-1);
                        stockModel.Shenaseh = stock.ProductId;

                        stockList.Add(stockModel);
                    }

                    productModel.Stock = stockList;

                    result.Add(productModel);
                }

                return result;
            }
            catch (Exception ex)
            {
                ErrorApiModel errorApi = new ErrorApiModel
                {
                    Message = _translate.ErrorPerformingOperation,
                    Description = ex.Message,
                    ErrorCode = GetErrorNumber(ex)
                };
                return RaiseError<List<AllProductModel>>(errorApi);
            }
        }

        /// <summary>
        /// Makes one report call per store code. Inside each store it keeps, for every requested
        /// product Id, only rows that have a serial number. A store with no matching rows still
        /// returns an entry with an empty inventory.
        /// </summary>
        [HttpPost]
        public async Task<List<ProductStoreSerialsInventoryModel>> GetSerialByProductId([FromBody] GetSerialByProductIdParamModel model)
        {
            try
            {
                List<ProductStoreSerialsInventoryModel> result = new();

                long year = LoginInfo!.CurrentYear;

                string fromDate = LoginInfo!.CurrentYearFromDate + " 00:00:00";
                string toDate = LoginInfo!.CurrentYearToDate + " 23:59:59";

                foreach (var storeCode in model.StoreCodes)
                {
                    List<StoreReportHybridBrowsingModel> resultProductStore = await _saleServices.GetStoreReportHybridBrowsingAsync(7, year, year, fromDate, toDate, StoreCode: storeCode);

                    List<ProductInventoryModel> inventories = new();
                    ProductStoreSerialsInventoryModel storeInventory = new();

                    foreach (var productId in model.ProductIds)
                    {
                        List<StoreReportHybridBrowsingModel> serials = resultProductStore.Where(x => x.ProductId == productId).ToList();

                        foreach (var serial in serials)
                        {
                            ProductInventoryModel inventory = new();

                            if (serial.ProductSerialNumber.IsNotEmpty())
                            {
                                inventory.SerialNumber = serial.ProductSerialNumber;
                                inventory.ProductId = productId;
                                // Count is the Remained value of that serial's report row.
                                inventory.Count = serial.Remained;

                                inventories.Add(inventory);
                            }
                        }
                    }

                    storeInventory.StoreCode = storeCode;                    
                    storeInventory.Inventory = inventories;

                    result.Add(storeInventory);
                }

                return result;

            }
            catch (Exception ex)
            {
                ErrorApiModel errorApi = new ErrorApiModel
                {
                    Message = _translate.ErrorPerformingOperation,
                    Description = ex.Message,
                    ErrorCode = GetErrorNumber(ex)
                };
                return RaiseError<List<ProductStoreSerialsInventoryModel>>(errorApi);
            }
        }

        /// <summary>
        /// First lists the stores for the customer and document type across all branches
        /// (BranchCode -1). Then it makes a second report call for each of those stores. A store is
        /// returned only if that call gives rows, so one request can make many database calls.
        /// </summary>
        [HttpPost]
        public async Task<List<CustomerSerialsModel>> GetSerialByCustomer([FromBody] GetSerialByCustomerParamModel model)
        {
            try
            {
                List<CustomerSerialsModel> result = new();

                long year = LoginInfo!.CurrentYear;
                var branchCode = LoginInfo!.BranchCode;

                string fromDate = LoginInfo!.CurrentYearFromDate + " 00:00:00";
                string toDate = LoginInfo!.CurrentYearToDate + " 23:59:59";

                List<StoreReportHybridBrowsingModel> resultStore = await _saleServices.GetStoreReportHybridBrowsingAsync(1, year, year, fromDate, toDate, BranchCode: -1, DocumentTypeCode: model.DocumentTypeCode, CustomerCode: model.CustomerCode,Filter: "where 1=1" );

                foreach (var item in resultStore)
                {
                    CustomerSerialsModel storeInventory = new();

                    var storeCode = item.Code;
                    var storeName = item.Name;

                    List<StoreReportHybridBrowsingModel> resultSerial = await _saleServices.GetStoreReportHybridBrowsingAsync(7, year, year, fromDate, toDate, StoreCode: storeCode, BranchCode: -1, DocumentTypeCode: model.DocumentTypeCode, CustomerCode: model.CustomerCode, Filter: "where 1=1");

                    if (resultSerial.Count > 0)
                    {
                        List<string> inventories = new();
                        foreach (var serial in resultSerial)
                        {
                            // Unlike the product lookup, these serial values are added without
                            // checking whether they are empty.
                            inventories.Add(serial.ProductSerialNumber);
                        }

                        storeInventory.StoreCode = storeCode;
                        storeInventory.StoreName = storeName;
                        storeInventory.Serials = inventories;

                        result.Add(storeInventory);
                    }
                }
                return result;

            }
            catch (Exception ex)
            {
                ErrorApiModel errorApi = new ErrorApiModel
                {
                    Message = _translate.ErrorPerformingOperation,
                    Description = ex.Message,
                    ErrorCode = GetErrorNumber(ex)
                };
                return RaiseError<List<CustomerSerialsModel>>(errorApi);
            }
        }

        /// <summary>
        /// Makes one turnover query per serial number, with -1 for the seven positional arguments.
        /// Each serial gets an entry even if no document is found, in which case FactorList is
        /// empty.
        /// </summary>
        [HttpPost]
        public async Task<List<FactorBySerialModel>> GetFactorsBySerialNumber([FromBody] SerialNumbersParamModel model)
        {
            try
            {
                List<FactorBySerialModel> result = new();

                long year = LoginInfo!.CurrentYear;

                string fromDate = LoginInfo!.CurrentYearFromDate + " 00:00:00";
                string toDate = LoginInfo!.CurrentYearToDate + " 23:59:59";

                foreach (var serialNumber in model.SerialNumbers)
                {
                    FactorBySerialModel factorBySerial = new();

                    List<FactorLiteModel> list = new();

                    // The year range comes from the session, so documents from other fiscal years
                    // are never listed.
                    List<ProductTurnoverModel> data = await _saleServices.GetStoreTurnoverAsync(year, year, fromDate, toDate,-1, -1, -1, -1, -1, -1, -1, SerialNumber: serialNumber);

                    foreach (var item in data) 
                    {
                        FactorLiteModel factor = new();
                        factor.FactorTypeName = item.DocumentTypeName;
                        factor.FactorTypeCode = item.DocumentTypeCode;
                        factor.CustomerCode = item.CustomerCode;
                        factor.CustomerName = item.CustomerName;
                        factor.StoreName = item.StoreName;
                        factor.StoreCode = item.StoreCode;
                        factor.FactorSerial = item.FactorSerial;
                        factor.FactorNumber = item.FactorNumber;
                        factor.FactorDate = item.FactorDate;
                        factor.FactorDateLocal = item.FactorDateLocal;
                        factor.ProductId = item.ProductId;
                        factor.ProductName = item.ProductName;

                        list.Add(factor);
                    }

                    factorBySerial.FactorList = list;
                    factorBySerial.ProductSerialNumber = serialNumber;

                    result.Add(factorBySerial);
                }
                return result;

            }
            catch (Exception ex)
            {
                ErrorApiModel errorApi = new ErrorApiModel
                {
                    Message = _translate.ErrorPerformingOperation,
                    Description = ex.Message,
                    ErrorCode = GetErrorNumber(ex)
                };
                return RaiseError<List<FactorBySerialModel>>(errorApi);
            }
        }

        [HttpPost]
        public async Task<ResultModel> InsertTaxFactor([FromBody] SaveTaxFactorModel model)
        {
            try
            {
                // Passes straight through to the service. Any ResultModel it returns, including a
                // failed one, is sent back unchanged.
                var result = await _saleServices.InsertTaxFactor(model);
                return result;
            }
            catch (Exception ex)
            {
                ErrorApiModel errorApi = new ErrorApiModel
                {
                    Message = _translate.ErrorPerformingOperation,
                    Description = ex.Message,
                    ErrorCode = GetErrorNumber(ex)
                };
                return RaiseError<ResultModel>(errorApi);
            }
        }
        
        [HttpPost]
        public async Task<ResultModel> SendTaxFactor([FromBody] SendTaxFactorModel model)
        {
            try
            {
                // Same pass-through as InsertTaxFactor. Only exceptions are turned into an error
                // response.
                var result = await _saleServices.SendTaxFactor(model);
                return result;
            }
            catch (Exception ex)
            {
                ErrorApiModel errorApi = new ErrorApiModel
                {
                    Message = _translate.ErrorPerformingOperation,
                    Description = ex.Message,
                    ErrorCode = GetErrorNumber(ex)
                };
                return RaiseError<ResultModel>(errorApi);
            }
        }

        [HttpPost]
        public async Task<bool> IsCorrectionInvoiceExists([FromBody] InvoiceSerialParamModel model)
        {
            try
            {
                // A bool endpoint reports errors only through RaiseError<bool>. It never returns a
                // result model with messages.
                var result = await _saleServices.IsCorrectionInvoiceExists(model.InvoiceSerial);
                return result;
            }
            catch (Exception ex)
            {
                ErrorApiModel errorApi = new ErrorApiModel
                {
                    Message = _translate.ErrorPerformingOperation,
                    Description = ex.Message,
                    ErrorCode = GetErrorNumber(ex)
                };

                return RaiseError<bool>(errorApi);
            }
        }
    }
}
