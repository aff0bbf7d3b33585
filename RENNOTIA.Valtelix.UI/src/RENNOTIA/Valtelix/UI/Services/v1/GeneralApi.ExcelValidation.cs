/*
 * Turns an uploaded Excel sheet into validated row models for one of several screens. The screen
 * is chosen by the first '-' separated segment of the request key. The base64 payload is decoded
 * into a DataTable once, and then one branch reads each row by fixed column positions into its own
 * model type. Most branches check each row against lookups loaded once before the loop, such as
 * units, stores, accounts, prices or tax rates. They stop at the first bad row through
 * RaiseApplicationError. Branches that succeed return status 200, most of them with the rows
 * serialized to a JSON string in result. The Product and Translate branches write their rows
 * through services or commands instead of returning them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using MediatR;
using Microsoft.AspNetCore.Http;
using RENNOTIA.Valtelix.Application.Dapper.Services.Contracts;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.DetailAccount;
using RENNOTIA.Valtelix.Application.DTOs.BankAccount;
using RENNOTIA.Valtelix.Application.DTOs.BankTurnover;
using RENNOTIA.Valtelix.Application.DTOs.SaleProcess.PosDevice;
using RENNOTIA.Valtelix.Application.DTOs.Translate;
using RENNOTIA.Valtelix.Application.DTOs.UserFullPermissions;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Store;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Tag;
using RENNOTIA.Valtelix.Application.Exceptions;
using RENNOTIA.Valtelix.Application.Features.Accounting.DetailAccount.Queries;
using RENNOTIA.Valtelix.Application.Features.Accounting.SubsidiaryAccount.Queries;
using RENNOTIA.Valtelix.Application.Features.BankAccount.Queries;
using RENNOTIA.Valtelix.Application.Features.FinancialAccounting.ManageFinancicalDocuments.Queries;
using RENNOTIA.Valtelix.Application.Features.SaleProcess.PosDevice.Queries;
using RENNOTIA.Valtelix.Application.Features.Translation.Dictionary.Commands;
using RENNOTIA.Valtelix.Application.Features.User.Queries;
using RENNOTIA.Valtelix.Application.Features.WareHouse.Product.Queries;
using RENNOTIA.Valtelix.Application.Features.WareHouse.Store.Queries;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.UI.Models;
using RENNOTIA.Valtelix.UI.Models.Api.v1;
using RENNOTIA.Valtelix.UI.Utils;
using Utils;
using NUglify.Helpers;
using ProductParamModel = RENNOTIA.Valtelix.UI.Models.ProductParamModel;

namespace RENNOTIA.Valtelix.UI.Services.v1
{
    public partial class GeneralApi : BaseApi
    {
        /// <summary>
        /// The key carries the table type in its first segment and branch-specific arguments after
        /// it. SaleArticle reads segments 1 to 3, while StoreInputArticle, SerialNumber and
        /// Translate read segment 1. A key with fewer segments than the chosen branch indexes makes
        /// the array access throw. The tableName parameter is not read; only model.Key and
        /// model.Base64 drive the result.
        /// </summary>
        public async Task<JsonResultModel> ValdationExcel(string tableName, ExportExcelParamModel model)
        {
            // This value is captured up front but is only compared in the DiscountList and
            // BankConflict branches. There it limits how many fraction digits an entered amount
            // may carry.
            var currencyDecimalCount = LoginInfo.BaseCurrencyDecimalCount;
            // Splitting on '-' means no segment can itself contain a hyphen. A date passed as a
            // segment must therefore use some other separator, or its parts land in later array
            // slots.
            var data = model.Key.Split('-');

            var tableTypeName = data[0];
            // Every branch indexes this table's rows by column number. The column order of the
            // uploaded sheet is therefore the contract between the template and this code, and
            // shifting a column silently moves values into the wrong fields.
            var dataTable = TeamTools.ImportExcel(model.Base64.FromBase64());
            // Each product row is validated as an insert before anything is saved. Insertion of
            // the whole list only happens after every row passes, so one bad row saves nothing.
            if (tableTypeName == "Product")
            {
                var productList = new List<ProductParamModel>();
                #region Product

                for (var i = 0; i < dataTable.Rows.Count; i++)
                {
                    // A row whose first cell is empty is skipped entirely, so blank trailing rows
                    // in the sheet cost nothing.
                    if (dataTable.Rows[i][0].IsEmpty()) continue;
                    var product = new ProductParamModel();
                    product.Id = dataTable.Rows[i][0].ToStringEmpty();
                    product.TechnicalCode = dataTable.Rows[i][1].ToStringEmpty();
                    product.TaxId = dataTable.Rows[i][2].ToStringEmpty();
                    product.Name = dataTable.Rows[i][3].ToStringEmpty();
                    // An empty serial-state cell is stored as the text "0" rather than an empty
                    // string.
                    product.StateSerial = dataTable.Rows[i][4].IsEmpty() ? "0" : dataTable.Rows[i][4].ToStringEmpty();
                    if (dataTable.Rows[i][5].IsNotEmpty())
                    {
                        // The barcode cell may hold several codes separated by commas. For
                        // example, "111,222" adds two barcodes and marks the barcode type as 2.
                        // With no barcode cell, the type is 0 and the list stays untouched.
                        dataTable.Rows[i][5].ToStringEmpty().Split(',').ForEach(barcode => product.Barcodes.Add(barcode));
                        product.BarcodeType = 2;
                    }
                    else
                    {
                        product.BarcodeType = 0;
                    }

                    product.CodeGroup = dataTable.Rows[i][6].ToLong();
                    product.UnitCode = dataTable.Rows[i][7].ToLong();
                    product.TaxTypeCode = dataTable.Rows[i][8].ToLong();
                    // Only the exact text "1" sets TaxInPrice. Any other value, including "true"
                    // or "yes", leaves it false.
                    product.TaxInPrice = dataTable.Rows[i][9].ToStringEmpty() == "1";
                    if(dataTable.Rows[i][10].IsNotEmpty())
                        dataTable.Rows[i][10].ToStringEmpty().Split(',').ForEach(s => product.Tags.Add(s));
                    product.BuyPrice = dataTable.Rows[i][11].ToDecimal();
                    product.SalePrice = dataTable.Rows[i][12].ToDecimal();
                    // A negative alarm count becomes null, and zero or a positive value is kept.
                    // For example, -1 gives null and 0 gives 0. The cell is converted twice, once
                    // for the test and once for the value.
                    product.OrderCountAlarm = dataTable.Rows[i][13].ToLong() < 0 ? null : dataTable.Rows[i][13].ToLong();
                    product.OrderCountDefault = dataTable.Rows[i][14].ToLong();
                    product.Shelf = dataTable.Rows[i][15].ToStringEmpty();
                    product.Made = dataTable.Rows[i][16].ToStringEmpty();
                    product.Model = dataTable.Rows[i][17].ToStringEmpty();
                    product.Summery = dataTable.Rows[i][18].ToStringEmpty();
                    // Only the exact text "2" in this column marks the row as a service.
                    product.IsServices = dataTable.Rows[i][19].ToStringEmpty() == "2";
                    // Services receive default settings from the sale service. Goods have their
                    // four accounting codes cleared to null so that no account codes travel with
                    // them into validation.
                    if (product.IsServices)
                        await _saleServices.SetServiceDefaultSettingAsync(product);
                    else
                    {
                        product.MoainCode = null;
                        product.TafsilCode = null;
                        product.CostCenterCode = null;
                        product.ProjectCode = null;
                    }
                    // Validation runs in insert mode, one row at a time, before the row joins the
                    // batch.
                    var result =await _saleServices.ValidationProductAsync(product, EnumManager.OperationMode.Insert);
                    if (!result.Result)
                    {
                        // Each message gains the translated row label and the number i + 1 in
                        // front of it. For example, the third data row (i = 2) produces messages
                        // beginning with the label followed by 3.
                        for (var j = 0; j < result.ErrorMessage.Count; j++)
                        {
                            result.ErrorMessage[j] = _translate.GetValue("ردیف") + " " + (i + 1) + " " + result.ErrorMessage[j];
                        }

                        // The method returns on the first failing row. Rows already validated are
                        // discarded because nothing has been inserted yet.
                        return RaiseApplicationError(new ErrorApiModel()
                        {
                            Message = string.Join("<br />", result.ErrorMessage),
                            Description = string.Join("<br />", result.ErrorDescription)
                        });
                    }
                    productList.Add(product);
                }
                // All validated products go to the service in one call. A failure there is
                // reported with the service's own messages and descriptions, without row numbers.
                var setResult = await _saleServices.InsertProductListAsync(productList, true);
                if (!setResult.Result)
                {
                    return RaiseApplicationError(new ErrorApiModel()
                    {
                        Message = string.Join("<br />", setResult.ErrorMessage),
                        Description = string.Join("<br />", setResult.ErrorDescription)
                    });
                }

                // Success here returns only the status. Unlike the other branches, no JSON payload
                // is attached because the rows were saved rather than handed back.
                return new JsonResultModel {status = 200};

                #endregion
            }
            else if (tableTypeName == "SaleArticle")
            {
                // Stores, units, product tax rates and the variable-unit flag are all fetched once
                // before the loop. Every row is then matched against these in-memory lists.
                var storeResult = await _mediator.Send(new GetAllStoreQuery());
                var stores = storeResult.Data.Result;
                var unitList = await _saleServices.GetUnitListAsync(null, null, 0);
                // Tax rates are requested for the date in key segment 2 and the id in key segment
                // 1. Each row then picks its product's entry by ProductId.
                var productTaxListResult =
                    await _saleServices.GetProductTaxAsync(data[2].GetSystemDate().Value, data[1].ToLong(),
                        null);
                // When this flag is true, the sheet carries two extra columns after Amount: the
                // amount in the main unit and the main unit's name. Every column read after them
                // moves two places to the right, so the same sheet cannot be read correctly under
                // both flag values.
                var productIsVariableUnitResult = await _mediator.Send(new IsVariableRateUnitProductExistsQuery());
                var containsCountUnitProduct = productIsVariableUnitResult.Data;
                
                var artikls = new List<SaleArticleViewModel>();
                // The fourth key segment is read here and only used for each row's
                // CurrencyDecimalCount.
                var selectedCurrency = data[3].ToLong();

                for (int i = 0; i < dataTable.Rows.Count; i++)
                {
                    // The row is skipped when column 1, the store name, is empty. Column 0 is
                    // never read by this branch.
                    if (dataTable.Rows[i][1].IsEmpty()) continue;
                    var artikl = new SaleArticleViewModel();
                    artikl.Index = i + 1;
                    // The cursor starts at column 1 and advances after every read, so field order
                    // defines the layout. Without the extra unit columns, store is 1, product id
                    // 2, name 3, serial 4, tracking date 5, tracking code 6, expiry 7, unit 8,
                    // amount 9, price 10, sum 11, discount 12, value added 13, net 14, and summary
                    // 15.
                    var rowIndex = 1;
                    artikl.StoreName = dataTable.Rows[i][rowIndex++].ToString();
                    artikl.ProductId = dataTable.Rows[i][rowIndex++].ToString();
                    artikl.ProductName = dataTable.Rows[i][rowIndex++].ToString();
                    artikl.ProductSerialNumber = dataTable.Rows[i][rowIndex++].ToString();
                    artikl.TrackingDate = dataTable.Rows[i][rowIndex++].ToString();
                    artikl.TrackingCode = dataTable.Rows[i][rowIndex++].ToString();
                    artikl.ExpireDate = dataTable.Rows[i][rowIndex++].ToString();
                    artikl.UnitName = dataTable.Rows[i][rowIndex++].ToString();
                    // Units and stores are matched by exact name. If two entries share a name,
                    // FirstOrDefault takes the first one.
                    var unitItem = unitList.FirstOrDefault(x => x.Name == artikl.UnitName);
                    var store = stores.FirstOrDefault(x => x.Name == artikl.StoreName);
                    // A product without a tax entry gives null here. ProductTax and ProductToll
                    // then stay null through the null-conditional reads below instead of failing.
                    var productTax = productTaxListResult.FirstOrDefault(x => x.ProductId == artikl.ProductId);
                    // The unit is checked before the store, so a row with both names wrong reports
                    // only the unit. The message is formatted with the loop index i.
                    if (unitItem == null)
                        return RaiseApplicationError(new ErrorApiModel()
                        {
                            Message = string.Format(_translate.Format_Row_UnitNameNotValid, i)
                        });
                    
                    if (store == null)
                        return RaiseApplicationError(new ErrorApiModel()
                        {
                            Message = string.Format(_translate.GetValue("ردیف {0} : نام انبار معتبر نیست"), i)
                        });
                    // Codes are copied only after both lookups have succeeded, so the returned
                    // rows always carry codes that exist in the loaded lists.
                    artikl.UnitCode = unitItem.Code;
                    artikl.StoreCode = store.Code;
                    artikl.Amount = dataTable.Rows[i][rowIndex++].ToDecimal();

                    if (containsCountUnitProduct)
                    {
                        artikl.AmountInMainUnit = dataTable.Rows[i][rowIndex++].ToDecimal();
                        artikl.MainUnitName = dataTable.Rows[i][rowIndex++].ToStringEmpty();
                    }

                    // Price and MainPrice start out equal, both taken from the same cell.
                    artikl.MainPrice = artikl.Price = dataTable.Rows[i][rowIndex++].ToDecimal();
                    // For example, amount 3 and price 2,500 with a sum cell that reads as 0 yield
                    // a SumPrice of 7,500. A nonzero sum in the sheet is kept as entered, even if
                    // it differs from price times amount.
                    artikl.SumPrice = dataTable.Rows[i][rowIndex++].ToDecimal(); 
                    // اگر محاسبه نشده باشد تعداد * فی
                    if (artikl.SumPrice == 0)
                        artikl.SumPrice = artikl.Price * artikl.Amount;
                    // Discount, value added and net price are taken as entered. Nothing here
                    // recomputes them from price, amount or the tax rates looked up above.
                    artikl.Discount = dataTable.Rows[i][rowIndex++].ToDecimal();
                    artikl.ValueAdded = dataTable.Rows[i][rowIndex++].ToDecimal();
                    artikl.NetPrice = dataTable.Rows[i][rowIndex++].ToDecimal();

                    artikl.Summery = dataTable.Rows[i][rowIndex++].ToString();
                    artikl.ProductTax = productTax?.Tax.ToDecimal();
                    artikl.ProductToll = productTax?.Toll.ToDecimal();
                    // Every row gets the same decimal count, derived from the fourth key segment
                    // rather than from the row or the product.
                    artikl.CurrencyDecimalCount = selectedCurrency.ToInt(-1);
                    artikls.Add(artikl);
                }


                // The rows are only parsed and checked, not saved. The caller receives them as a
                // JSON string in result.
                return new JsonResultModel()
                    {status = 200, result = System.Text.Json.JsonSerializer.Serialize(artikls)};
            }
            else if (tableTypeName == "StoreInputArticle")
            {
                // The layout matches SaleArticle up to the sum column. There are no discount,
                // value-added, net-price or tax columns, so the summary follows the sum directly,
                // at column 12 or 14 depending on the variable-unit flag.
                var unitList = await _saleServices.GetUnitListAsync(null, null, 0);
                var storeResult = await _mediator.Send(new GetAllStoreQuery());
                var stores = storeResult.Data.Result;
                var articles = new List<SaleArticleViewModel>();
                // The second key segment is read with the argument 0 and becomes every row's
                // CurrencyDecimalCount.
                var currencyRound = data[1].ToLong(0);
                var productIsVariableUnitResult = await _mediator.Send(new IsVariableRateUnitProductExistsQuery());
                var containsCountUnitProduct = productIsVariableUnitResult.Data;
                for (var i = 0; i < dataTable.Rows.Count; i++)
                {
                    // As in the sale branch, an empty store-name cell in column 1 skips the row.
                    if (dataTable.Rows[i][1].IsEmpty()) continue;
                    var artikl = new SaleArticleViewModel();
                    artikl.Index = i + 1;
                    var rowIndex = 1;
                    artikl.StoreName = dataTable.Rows[i][rowIndex++].ToString();
                    artikl.ProductId = dataTable.Rows[i][rowIndex++].ToString();
                    artikl.ProductName = dataTable.Rows[i][rowIndex++].ToString();
                    artikl.ProductSerialNumber = dataTable.Rows[i][rowIndex++].ToString();
                    artikl.TrackingDate = dataTable.Rows[i][rowIndex++].ToString();
                    artikl.TrackingCode = dataTable.Rows[i][rowIndex++].ToString();
                    artikl.ExpireDate = dataTable.Rows[i][rowIndex++].ToString();
                    artikl.UnitName = dataTable.Rows[i][rowIndex++].ToString();
                    var unit = unitList.FirstOrDefault(x => x.Name == artikl.UnitName);
                    var store = stores.FirstOrDefault(x => x.Name == artikl.StoreName);
                    // The unit is checked before the store, and the message is formatted with the
                    // loop index i.
                    if (unit == null)
                        return RaiseApplicationError(new ErrorApiModel()
                        {
                            Message = string.Format(_translate.Format_Row_UnitNameNotValid, i)
                        });
                    if (store == null)
                        return RaiseApplicationError(new ErrorApiModel()
                        {
                            Message = string.Format(_translate.GetValue("ردیف {0} : نام انبار معتبر نیست"), i)
                        });
                    artikl.UnitCode = unit.Code;
                    artikl.StoreCode = store.Code;
                    artikl.Amount = dataTable.Rows[i][rowIndex++].ToDecimal();

                    if (containsCountUnitProduct)
                    {
                        artikl.AmountInMainUnit = dataTable.Rows[i][rowIndex++].ToDecimal();
                        artikl.MainUnitName = dataTable.Rows[i][rowIndex++].ToStringEmpty();
                    }

                    artikl.MainPrice = artikl.Price = dataTable.Rows[i][rowIndex++].ToDecimal();
                    // A sum cell that reads as 0 is replaced by price times amount, just as in the
                    // sale branch.
                    artikl.SumPrice = dataTable.Rows[i][rowIndex++].ToDecimal(); 
                    // اگر محاسبه نشده باشد تعداد * فی
                    if (artikl.SumPrice == 0)
                        artikl.SumPrice = artikl.Price * artikl.Amount;
                    artikl.Summery = dataTable.Rows[i][rowIndex++].ToString();
                    // No tax lookup is loaded for this branch, so ProductTax and ProductToll stay
                    // at their defaults.
                    artikl.CurrencyDecimalCount = currencyRound.ToInt(-1);

                    articles.Add(artikl);
                }

                return new JsonResultModel()
                    {status = 200, result = System.Text.Json.JsonSerializer.Serialize(articles)};
            }
            else if (tableTypeName == "StoreOutputArticle")
            {
                // Outgoing store rows carry no price columns at all. The summary follows the
                // amount directly, or follows the two main-unit columns when the variable-unit
                // flag is set.
                var unitList = await _saleServices.GetUnitListAsync(null, null, 0);
                var storeResult = await _mediator.Send(new GetAllStoreQuery());
                var stores = storeResult.Data.Result;
                // The flag is awaited inline here, but it shifts the summary column exactly as in
                // the other article branches.
                var containsCountUnitProduct = (await _mediator.Send(new IsVariableRateUnitProductExistsQuery())).Data;
                var articles = new List<SaleArticleViewModel>();

                for (var i = 0; i < dataTable.Rows.Count; i++)
                {
                    if (dataTable.Rows[i][1].IsEmpty()) continue;
                    var artikl = new SaleArticleViewModel();
                    artikl.Index = i + 1;
                    var rowIndex = 1;
                    artikl.StoreName = dataTable.Rows[i][rowIndex++].ToString();
                    artikl.ProductId = dataTable.Rows[i][rowIndex++].ToString();
                    artikl.ProductName = dataTable.Rows[i][rowIndex++].ToString();
                    artikl.ProductSerialNumber = dataTable.Rows[i][rowIndex++].ToString();
                    artikl.TrackingDate = dataTable.Rows[i][rowIndex++].ToString();
                    artikl.TrackingCode = dataTable.Rows[i][rowIndex++].ToString();
                    artikl.ExpireDate = dataTable.Rows[i][rowIndex++].ToString();
                    artikl.UnitName = dataTable.Rows[i][rowIndex++].ToString();
                    var unit = unitList.FirstOrDefault(x => x.Name == artikl.UnitName);
                    var store = stores.FirstOrDefault(x => x.Name == artikl.StoreName);
                    // The unit is checked before the store, and both messages are formatted with
                    // the loop index i.
                    if (unit == null)
                    {
                        return RaiseApplicationError(new ErrorApiModel()
                        {
                            Message = string.Format(_translate.Format_Row_UnitNameNotValid, i)
                        });
                    }

                    if (store == null)
                    {
                        return RaiseApplicationError(new ErrorApiModel()
                        {
                            Message = string.Format(_translate.GetValue("ردیف {0} : نام انبار معتبر نیست"), i)
                        });
                    }

                    artikl.UnitCode = unit.Code;
                    artikl.StoreCode = store.Code;
                    artikl.Amount = dataTable.Rows[i][rowIndex++].ToDecimal();

                    if (containsCountUnitProduct)
                    {
                        artikl.AmountInMainUnit = dataTable.Rows[i][rowIndex++].ToDecimal();
                        artikl.MainUnitName = dataTable.Rows[i][rowIndex++].ToStringEmpty();
                    }

                    // The summary sits in column 10 without the extra unit columns and in column
                    // 12 with them.
                    artikl.Summery = dataTable.Rows[i][rowIndex++].ToString();
                    
                    articles.Add(artikl);
                }

                return new JsonResultModel()
                    {status = 200, result = System.Text.Json.JsonSerializer.Serialize(articles)};
            }
            else if (tableTypeName == "PriceList")
            {
                // This branch skips no rows. Any row, including a blank trailing one, must have a
                // product code, an id and a unit code. Otherwise the import stops with the first
                // missing field's message, numbered i + 1.
                var prices = new List<PriceModel>();

                for (var i = 0; i < dataTable.Rows.Count; i++)
                {
                    var price = new PriceModel();

                    // The required cells are checked in order: product code, then id, then unit
                    // code. Only the first missing one is reported.
                    if (dataTable.Rows[i][0].IsEmpty())
                        return RaiseApplicationError(new ErrorApiModel
                            {Message = string.Format(_translate.Format_Row_ProductCodeNotEntered, i + 1)});

                    if (dataTable.Rows[i][1].IsEmpty())
                        return RaiseApplicationError(new ErrorApiModel()
                            {Message = string.Format(_translate.Format_Row_IdNotEntered, i + 1)});

                    if (dataTable.Rows[i][4].IsEmpty())
                        return RaiseApplicationError(new ErrorApiModel()
                            {Message = string.Format(_translate.Format_Row_UnitCodeNotEntered, i + 1)});
                    
                    // The columns are: 0 product code, 1 product id, 2 name, 3 unit name, 4 unit
                    // code, 5 last purchase price, and 6 to 12 the seven price levels Price0 to
                    // Price6.
                    price.ProductCode = dataTable.Rows[i][0].ToLong();
                    price.ProductId = dataTable.Rows[i][1].ToStringEmpty();
                    price.UnitName = dataTable.Rows[i][3].ToStringEmpty();
                    price.ProductName = dataTable.Rows[i][2].ToStringEmpty();
                    price.UnitCode = dataTable.Rows[i][4].ToLong();
                    price.LastPriceIn = dataTable.Rows[i][5].ToDecimal();
                    price.Price0 = dataTable.Rows[i][6].ToDecimal();
                    price.Price1 = dataTable.Rows[i][7].ToDecimal();
                    price.Price2 = dataTable.Rows[i][8].ToDecimal();
                    price.Price3 = dataTable.Rows[i][9].ToDecimal();
                    price.Price4 = dataTable.Rows[i][10].ToDecimal();
                    price.Price5 = dataTable.Rows[i][11].ToDecimal();
                    price.Price6 = dataTable.Rows[i][12].ToDecimal();
                    prices.Add(price);
                }

                return new JsonResultModel()
                {
                    status = 200,
                    result = System.Text.Json.JsonSerializer.Serialize(prices)
                };
            }
            else if (tableTypeName == "AccountingArticle")
            {
                // The layout depends on LoginInfo.HasCurrencySystem. Both layouts share columns 1
                // to 7. With currencies, column 9 is the rate, 10 and 11 the currency debit and
                // credit, and 12 and 13 the tracking code and date. Without them, tracking moves
                // to columns 8 and 9.
                var artikls = new List<AccountingArticleViewModel>();

                for (var i = 0; i < dataTable.Rows.Count; i++)
                {
                    // A row with no subsidiary code in column 1 is skipped.
                    if (dataTable.Rows[i][1].IsEmpty()) continue;
                    var artikl = new AccountingArticleViewModel();
                    artikl.Index = i + 1;
                    // The detail, cost-center and project ids are optional. Empty cells leave them
                    // null rather than converting to a number.
                    artikl.SubsidiaryAccountCode = dataTable.Rows[i][1].ToLong();
                    if (dataTable.Rows[i][2].IsNotEmpty())
                        artikl.DetailAccountId = dataTable.Rows[i][2].ToLong();
                    if (dataTable.Rows[i][3].IsNotEmpty())
                        artikl.CostCenterAccountId = dataTable.Rows[i][3].ToLong();
                    if (dataTable.Rows[i][4].IsNotEmpty())
                        artikl.ProjectAccountId = dataTable.Rows[i][4].ToLong();
                    artikl.Summary = dataTable.Rows[i][5].ToString();
                    artikl.Debit = dataTable.Rows[i][6].ToDecimal();
                    artikl.Credit = dataTable.Rows[i][7].ToDecimal();
                    // Under the currency system, the row's currency comes from its detail account
                    // when one is given, and from the base currency otherwise.
                    if (LoginInfo.HasCurrencySystem)
                    {
                        if (artikl.DetailAccountId != null)
                        {
                            // One query is sent per row that has a detail id. A large sheet with
                            // currencies therefore costs one round trip per row.
                            var moeinResult = await _mediator.Send(new GetDetailAccountQuery
                                {Id = artikl.DetailAccountId.Value});
                            var moein = moeinResult?.Data;
                            // A missing account, or one whose code is zero or negative, rejects
                            // the row. The message is numbered i + 1.
                            if (moein == null || moein.Code <= 0)
                            {
                                return RaiseApplicationError(new ErrorApiModel()
                                    {Message = string.Format(_translate.Format_Row_TafsilNameNotValid, i + 1)});
                            }

                            artikl.CurrencyCode = moein.CurrencyTypeCode;
                            artikl.CurrencyName = moein.CurrencyTypeName;
                            artikl.CurrencyDecimalCount = moein.CurrencyTypeDecimalCount;
                        }
                        else
                        {
                            artikl.CurrencyCode = LoginInfo.BaseCurrencyCode;
                            artikl.CurrencyName = LoginInfo.BaseCurrencyName;
                            artikl.CurrencyDecimalCount = LoginInfo.BaseCurrencyDecimalCount;
                        }

                        // The rate is read from column 9 with the argument 1 for every currency
                        // row, including base-currency ones.
                        artikl.CurrencyRate = dataTable.Rows[i][9].ToDecimal(1);
                        // For a foreign currency, the amounts entered in columns 6 and 7 are
                        // overwritten. For example, a currency debit of 100 at rate 42.5 gives a
                        // Debit of 4,250. The currency amounts are stored as text, and the base
                        // amounts are rebuilt from them.
                        if (artikl.CurrencyCode != LoginInfo.BaseCurrencyCode)
                        {
                            // دربدهکار یا بستانکار
                            artikl.CurrencyDebit = dataTable.Rows[i][10].ToStringEmpty();
                            artikl.CurrencyCredit = dataTable.Rows[i][11].ToStringEmpty();
                            artikl.Debit = artikl.CurrencyDebit.ToDecimal()* artikl.CurrencyRate.ToDecimal(1);
                            artikl.Credit = artikl.CurrencyCredit.ToDecimal() * artikl.CurrencyRate.ToDecimal(1);
                        }

                        artikl.TrackingCode = dataTable.Rows[i][12].ToStringEmpty();
                        artikl.TrackingDate = dataTable.Rows[i][13].ToStringEmpty();
                    }
                    else
                    {
                        // Without a currency system, every row uses the base currency at rate 1.
                        // The tracking fields are read two columns earlier than in the currency
                        // layout.
                        artikl.CurrencyCode = LoginInfo.BaseCurrencyCode;
                        artikl.CurrencyName = LoginInfo.BaseCurrencyName;
                        artikl.CurrencyRate = 1;
                        artikl.TrackingCode = dataTable.Rows[i][8].ToStringEmpty();
                        artikl.TrackingDate = dataTable.Rows[i][9].ToStringEmpty();
                    }

                    // The decimal count is only filled here for the non-currency case. The
                    // currency case has already set it from the detail account or from the base
                    // currency.
                    if (!LoginInfo.HasCurrencySystem)
                        artikl.CurrencyDecimalCount = LoginInfo.BaseCurrencyDecimalCount;

                    artikls.Add(artikl);
                }

                return new JsonResultModel()
                    {status = 200, result = System.Text.Json.JsonSerializer.Serialize(artikls)};
            }
            else if (tableTypeName == "SerialNumber")
            {
                // Serial rows are checked against the product's serial state. Unlike most
                // branches, errors from all rows are collected and reported together after the
                // loop, so the user sees every problem at once.
                var serialNumbers = new List<ProductInventoryModelWithTracking>();
                var strProductId = data[1];
                // The product id comes from the second key segment. The product's StateSerial
                // selects which rules apply to the rows.
                var productModel = await _saleServices.GetProductAsync(strProductId.ToLong(-1), "", false);
                var stateSerial = productModel.StateSerial.ToStringEmpty();
                var errorModelResult = new ResultModel();
                // stateSerial: 0=> others, 1=> serialNumber, 2=> part, 3=> tracking

                // سريال استثنائا يعني فقط شماره سريال و همچنين تعداد برابر يک
                // بر اساس شماره سريال يونيک است .
                for (int i = 0; i < dataTable.Rows.Count; i++)
                {
                    // A row is skipped only when all five cells read here are empty. A partly
                    // filled row is kept and checked.
                    if (dataTable.Rows[i][0].IsEmpty() && dataTable.Rows[i][1].IsEmpty() &&
                        dataTable.Rows[i][2].IsEmpty() && dataTable.Rows[i][3].IsEmpty() &&
                        dataTable.Rows[i][4].IsEmpty())
                        continue;
                    // Contains tests for the digit anywhere in the state text. The tracking-only
                    // check further down instead compares the whole text to "3". Serial and part
                    // products need column 0 filled.
                    if ((stateSerial.Contains("1") || stateSerial.Contains("2")) && dataTable.Rows[i][0].IsEmpty())
                        errorModelResult.ErrorMessage.Add(string.Format(_translate.EnterSerialOrPart, i + 1));
                    // A serial product may leave the count empty, but any count entered must be
                    // exactly 1.
                    if (stateSerial.Contains("1") && dataTable.Rows[i][1].IsNotEmpty() &&
                        dataTable.Rows[i][1].ToDecimal() != 1)
                        errorModelResult.ErrorMessage.Add(string.Format(_translate.SerialTrackingHasOneAmount, i + 1));
                    // An expiry date in column 2 is rejected unless the state includes tracking.
                    if (stateSerial.Contains("3").Not() && dataTable.Rows[i][2].IsNotEmpty())
                        errorModelResult.ErrorMessage.Add(string.Format(_translate.TrackingHasNoExpireDate, i + 1));
                    // A tracking-only product must leave the serial column empty.
                    if (stateSerial == "3" && dataTable.Rows[i][0].ToStringEmpty().IsNotEmpty())
                        errorModelResult.ErrorMessage.Add(string.Format(_translate.ExpireDateTrackingHasNoSerial, i + 1));
                    // The model is built even for rows that produced errors. That is harmless
                    // because any error discards the whole list.
                    var inventoryModel = new ProductInventoryModelWithTracking();
                    inventoryModel.SerialNumber = dataTable.Rows[i][0].ToStringEmpty();
                    // serial -->  count = 1 , others-->ToDecimal(1) 
                    inventoryModel.Count = stateSerial.Contains('1') ? 1 : dataTable.Rows[i][1].ToDecimal(1);
                    inventoryModel.ExpireDate = dataTable.Rows[i][2].ToStringEmpty();
                    inventoryModel.TrackingCode = dataTable.Rows[i][3].ToStringEmpty();
                    inventoryModel.TrackingDate = dataTable.Rows[i][4].ToStringEmpty();
                    serialNumbers.Add(inventoryModel);
                }

                // Messages are joined with HTML line breaks, one line per failed check, in row
                // order.
                if (errorModelResult.ErrorMessage.Count > 0)
                    return RaiseApplicationError(new ErrorApiModel()
                        {Message = string.Join("<br />", errorModelResult.ErrorMessage)});
                return new JsonResultModel()
                    {status = 200, result = System.Text.Json.JsonSerializer.Serialize(serialNumbers)};
            }
            else if (tableTypeName == "TaxDetail")
            {
                // Tax detail rows are copied without skipping blanks or validating. The columns
                // are: 0 start date text, 1 tax value, 2 toll value, 3 description.
                var details = new List<TaxDetailModel>();
                for (int i = 0; i < dataTable.Rows.Count; i++)
                {
                    var detail = new TaxDetailModel();
                    detail.FromDateLocal = dataTable.Rows[i][0].ToStringEmpty();
                    detail.TaxValue = dataTable.Rows[i][1].ToDecimal();
                    detail.TollValue = dataTable.Rows[i][2].ToDecimal();
                    detail.Description = dataTable.Rows[i][3].ToStringEmpty();
                    details.Add(detail);
                }

                return new JsonResultModel()
                    {status = 200, result = System.Text.Json.JsonSerializer.Serialize(details)};
            }
            else if (tableTypeName == "TaxExcelDoc")
            {
                // Invoice header rows are copied column by column, 0 to 15, with no validation.
                // The invoice id and the cash and credit amounts are converted to long, and the
                // rest stay text.
                var details = new List<TaxFactorModel>();
                for (int i = 0; i < dataTable.Rows.Count; i++)
                {
                    var detail = new TaxFactorModel();
                    detail.IdFactor = dataTable.Rows[i][0].ToLong();
                    detail.DateFactor = dataTable.Rows[i][1].ToStringEmpty();
                    detail.DateFactorRef = dataTable.Rows[i][2].ToStringEmpty();
                    detail.TaxIdRef = dataTable.Rows[i][3].ToStringEmpty();
                    detail.PersonType = dataTable.Rows[i][4].ToStringEmpty();
                    detail.NatCode = dataTable.Rows[i][5].ToStringEmpty();
                    detail.EconomicCode = dataTable.Rows[i][6].ToStringEmpty();
                    detail.BranchCode = dataTable.Rows[i][7].ToStringEmpty();
                    detail.PostalCode = dataTable.Rows[i][8].ToStringEmpty();
                    detail.BranchCodeCs = dataTable.Rows[i][9].ToStringEmpty();
                    detail.CustomLicenseNo = dataTable.Rows[i][10].ToStringEmpty();
                    detail.CustomCode = dataTable.Rows[i][11].ToStringEmpty();
                    detail.SellerUniqueNo = dataTable.Rows[i][12].ToStringEmpty();
                    detail.PayType = dataTable.Rows[i][13].ToStringEmpty();
                    detail.CashAmount = dataTable.Rows[i][14].ToLong();
                    detail.CreditAmount = dataTable.Rows[i][15].ToLong();
                    details.Add(detail);
                }

                return new JsonResultModel()
                    {status = 200, result = System.Text.Json.JsonSerializer.Serialize(details)};
            }
            else if (tableTypeName == "TaxExcelArticle")
            {
                // Invoice line rows link to headers through IdFactor in column 0. Quantities,
                // prices, rates and amounts are all converted to long, and the last four use the
                // argument 0.
                var details = new List<TaxArticleModel>();
                for (int i = 0; i < dataTable.Rows.Count; i++)
                {
                    var detail = new TaxArticleModel();
                    detail.IdFactor = dataTable.Rows[i][0].ToLong();
                    detail.PartTaxId = dataTable.Rows[i][1].ToStringEmpty();
                    detail.PartDesc = dataTable.Rows[i][2].ToStringEmpty();
                    detail.Qty = dataTable.Rows[i][3].ToLong();
                    detail.UnitName = dataTable.Rows[i][4].ToStringEmpty();
                    detail.Price = dataTable.Rows[i][5].ToLong();
                    detail.CurrencyQty = dataTable.Rows[i][6].ToLong();
                    detail.CurrencyType = dataTable.Rows[i][7].ToStringEmpty();
                    detail.CurrencyRate = dataTable.Rows[i][8].ToLong(0);
                    detail.DiscountAmount = dataTable.Rows[i][9].ToLong(0);
                    detail.TaxRate = dataTable.Rows[i][10].ToLong(0);
                    detail.CashAmount = dataTable.Rows[i][11].ToLong(0);

                    details.Add(detail);
                }

                return new JsonResultModel()
                    {status = 200, result = System.Text.Json.JsonSerializer.Serialize(details)};
            }
            else if (tableTypeName == "DiscountList")
            {
                // The full price list is loaded once. Each row's product id is resolved against it
                // to fetch the ProductCode and CodePart that go into the result.
                var filteredPrice = await _saleServices.GetPriceListAsync(-1, -1, -1, -1, null, null, -1, null, false);

                var details = new List<DiscountListProductModel>();
                for (int i = 0; i < dataTable.Rows.Count; i++)
                {
                    // A row is skipped only when product id, amount and type are all empty. A
                    // partly filled row must have all three, or it fails on the first one missing.
                    if (dataTable.Rows[i][1].IsEmpty() && dataTable.Rows[i][4].IsEmpty() && dataTable.Rows[i][5].IsEmpty())
                        continue;
                    if (dataTable.Rows[i][1].IsEmpty())
                        return RaiseApplicationError(new ErrorApiModel
                        {
                            Message = string.Format(_translate.Format_Row_ProductIdNotEnteredCorrectly, i + 1)
                        });
                    if (dataTable.Rows[i][4].IsEmpty())
                        return RaiseApplicationError(new ErrorApiModel
                        {
                            Message = string.Format(_translate.PercentAmountNotEntered, i + 1)
                        });
                    if (dataTable.Rows[i][5].IsEmpty())
                        return RaiseApplicationError(new ErrorApiModel
                        {
                            Message = string.Format(_translate.DiscountTypeNotEntered, i + 1)
                        });

                    var productId = dataTable.Rows[i][1].ToString();
                    var percentAmount = dataTable.Rows[i][4].ToString();
                    var discountType = dataTable.Rows[i][5].ToString();
                    var type = -1;
                    // Product ids are matched by exact text, so an id not in the loaded price list
                    // fails the row.
                    var productItem = filteredPrice.Find(x => x.ProductId == productId);
                    if (productItem == null)
                        return RaiseApplicationError(new ErrorApiModel
                            {Message = string.Format(_translate.ProductIdInvalid, i + 1)});
                    // The digits after the point are converted to a number, and the length of that
                    // number is compared with the currency's decimal count. For example, with 2
                    // allowed decimals, "12.345" gives 345, which has length 3, and fails. "12.05"
                    // gives 5, which has length 1, and passes.
                    if (percentAmount.Contains('.'))
                    {
                        var decimalCount =  percentAmount.Split('.')[1].ToLong(-1);
                        if (decimalCount>0 && currencyDecimalCount <  decimalCount.ToString().Length)
                        {
                            return RaiseApplicationError(new ErrorApiModel
                                {Message = string.Format(_translate.PercentAmountInvalidDecimal, i + 1)});
                        }
                    }
                    // The type cell must equal one of two translated labels exactly: one maps to
                    // type 1 and the other to type 0. Any other text leaves -1 and fails the row.
                    if (discountType == _translate.GetValue("درصد")) type = 1;
                    if (discountType == _translate.GetValue("مبلغ")) type = 0;
                    if (type == -1)
                        return RaiseApplicationError(new ErrorApiModel
                            {Message = string.Format(_translate.DiscountTypeInvalid, i + 1)});
                    // The returned row holds only the resolved codes, the parsed amount and the
                    // type. The product id text itself is not carried over.
                    details.Add(new DiscountListProductModel()
                        {ProductCode = productItem.ProductCode, CodePart = productItem.CodePart, PercentAmount = percentAmount.ToDecimal(-1), DiscountType = type});
                }

                return new JsonResultModel()
                    {status = 200, result = System.Text.Json.JsonSerializer.Serialize(details)};
            }
            else if (tableTypeName == "BankConflict")
            {
                // Bank statement rows use these columns: 1 date, 2 debit, 3 credit, 4 summary, 5
                // tracking code, 6 description, 7 remaining balance.
                var articles = new List<ManualBankTurnoverModel>();
                for (int i = 0; i < dataTable.Rows.Count; i++)
                {
                    // Only rows with every cell empty are skipped. A row with any content goes
                    // through all the checks below.
                    if (dataTable.Rows[i].ItemArray.All(x => x.IsEmpty()))
                        continue;
                    var date = dataTable.Rows[i][1];
                    var debit = dataTable.Rows[i][2].ToDecimal();
                    var credit = dataTable.Rows[i][3].ToDecimal();
                    var remind = dataTable.Rows[i][7].ToDecimal();
                    if (date.IsEmpty())
                        return RaiseApplicationError(new ErrorApiModel
                            {Message = string.Format(_translate.ErrorTrackingDateNotEntered, i + 1)});
                    // Exactly one of debit and credit must be positive. Both zero fails the first
                    // check, and both positive fails the second.
                    if (credit <= 0 && debit <= 0)
                        return RaiseApplicationError(new ErrorApiModel
                            {Message = string.Format(_translate.ErrorDebitOrCreditNotEntered, i + 1)});
                    if (credit > 0 && debit > 0)
                        return RaiseApplicationError(new ErrorApiModel
                            {Message = string.Format(_translate.ErrorOnlyDebitOrCreditEntered, i + 1)});
                    // The converted date is discarded. The call only serves as a test, and any
                    // exception it throws becomes an invalid-date error for that row.
                    try
                    {
                        var tryDate = date.ToString().GetSystemDate();
                    }
                    catch
                    {
                        return RaiseApplicationError(new ErrorApiModel
                            {Message = string.Format(_translate.ErrorTrackingDateInvalid, i + 1)});
                    }

                    // For example, with 2 allowed decimals, a credit of 1500.125 gives fraction
                    // digits 125, which has length 3, and the row is rejected.
                    if (credit > 0 && credit.ToString().Contains('.'))
                    {
                        var decimalCount =  credit.ToString().Split('.')[1].ToLong(-1);
                        if (decimalCount>0 && currencyDecimalCount <  decimalCount.ToString().Length)
                        {
                            return RaiseApplicationError(new ErrorApiModel
                                {Message = string.Format(_translate.ErrorCreditInvalidDecimalCount, i + 1)});
                        }   
                    }

                    // Debit amounts get the same fraction-digit test as credit amounts.
                    if (debit > 0 && debit.ToString().Contains('.'))
                    {
                        var decimalCount =  debit.ToString().Split('.')[1].ToLong(-1);
                        if (decimalCount>0 && currencyDecimalCount <  decimalCount.ToString().Length)
                        {
                            return RaiseApplicationError(new ErrorApiModel
                                {Message = string.Format(_translate.ErrorCreditInvalidDecimalCount, i + 1)});
                        }   
                    }

                    // The date is kept as the original cell text, not the converted value. Index
                    // is the one-based row number.
                    articles.Add(new ManualBankTurnoverModel()
                    {
                        Index = i + 1,
                        TrackingDateLocal = date.ToString(),
                        Credit = credit,
                        Debit = debit,
                        Summery = dataTable.Rows[i][4].ToStringEmpty(),
                        TrackingCode = dataTable.Rows[i][5].ToStringEmpty(),
                        Description = dataTable.Rows[i][6].ToStringEmpty(),
                        Remained = remind
                    });
                }

                return new JsonResultModel()
                    {status = 200, result = System.Text.Json.JsonSerializer.Serialize(articles)};
            }
            else if (tableTypeName == "ProductFirstInventory")
            {
                // Every row must name a store, a quantity and a unit. No blank rows are skipped,
                // so an empty line in the sheet stops the import.
                var productFirstInventoryModels = new List<ProductFirstInventoryModel>();
                var unitListApi = await _saleServices.GetUnitListAsync(null, null, 0);
                // Stores come from a paged item query with page number -1 here, rather than from
                // the all-stores query used by the article branches.
                var stores = (await _mediator.Send(new GetStoreItemsQuery{PageNo = -1})).Data.Result;
                for (int i = 0; i < dataTable.Rows.Count; i++)
                {
                    var productFirstInventoryModel = new ProductFirstInventoryModel();
                    if(dataTable.Rows[i][0].IsEmpty())
                        return RaiseApplicationError(new ErrorApiModel
                        {
                            Message = string.Format(_translate.StoreNotEnteredRow, i + 1)
                        });
                    if(dataTable.Rows[i][1].IsEmpty())
                        return RaiseApplicationError(new ErrorApiModel
                        {
                            Message = string.Format(_translate.QtyNotEnteredRow, i + 1)
                        });
                    if(dataTable.Rows[i][2].IsEmpty())
                        return RaiseApplicationError(new ErrorApiModel
                        {
                            Message = string.Format(_translate.UnitNotEnteredRow, i + 1)
                        });
                    // Stores and units are matched by exact name against the lists loaded before
                    // the loop. Their not-found messages use the loop index i, while the
                    // missing-field messages use i + 1.
                    var store = stores.FirstOrDefault(x => x.Name == dataTable.Rows[i][0].ToStringEmpty());
                    if (store == null)
                    {
                        return RaiseApplicationError(new ErrorApiModel
                        {
                            Message = string.Format(_translate.StoreNotValidRow, i),
                        });
                    }

                    var unit = unitListApi.FirstOrDefault(x => x.Name == dataTable.Rows[i][2].ToStringEmpty());
                    if (unit == null)
                        return RaiseApplicationError(new ErrorApiModel
                        {
                            Message = string.Format(_translate.Format_Row_UnitNameNotValid, i),
                        });

                    productFirstInventoryModel.UnitCode = unit.Code;
                    productFirstInventoryModel.StoreCode = store.Code;

                    // The columns are: 0 store name, 1 amount, 2 unit name, 3 price, 4 summary.
                    // Price and summary are optional.
                    productFirstInventoryModel.StoreName = dataTable.Rows[i][0].ToStringEmpty();
                    productFirstInventoryModel.UnitName = dataTable.Rows[i][2].ToStringEmpty();
                    productFirstInventoryModel.Amount = dataTable.Rows[i][1].ToDecimal();
                    productFirstInventoryModel.Price = dataTable.Rows[i][3].ToDecimal();
                    productFirstInventoryModel.Summery = dataTable.Rows[i][4].ToStringEmpty();

                    productFirstInventoryModels.Add(productFirstInventoryModel);
                }

                return new JsonResultModel()
                {
                    status = 200, result = System.Text.Json.JsonSerializer.Serialize(productFirstInventoryModels)
                };
            }
            else if (tableTypeName == "CustomerFirstInventory")
            {
                // All subsidiary accounts are loaded once. Column 0 of each row must match one of
                // their codes, and column 1 is never read.
                var customerFirstInventoryArticles = new List<CustomerInitialBalanceArticle>();
                var subsList = (await _mediator.Send(new GetSubsidiaryAccountItemsQuery()
                {
                    PageNo = -1,
                })).Data.Result;
                for (var i = 0; i < dataTable.Rows.Count; i++)
                {
                    if (dataTable.Rows[i][0].IsEmpty())
                        continue;
                    // The code cell is converted with the argument -1 before comparison, so it
                    // must match an account code exactly.
                    var subsItem = subsList.FirstOrDefault(x => x.Code == dataTable.Rows[i][0].ToLong(-1));
                    if (subsItem == null)
                    {
                        return RaiseApplicationError(new ErrorApiModel
                        {
                            Message = string.Format(_translate.Format_Row_MoinCode_Invalid, i + 1),
                        });
                    }

                    // The account name comes from the matched account, not from the sheet. Debit
                    // and credit are taken from columns 2 and 3.
                    var customerFirstInventoryArticle = new CustomerInitialBalanceArticle()
                    {
                        MoainCode = dataTable.Rows[i][0].ToLong(-1),
                        MoainName = subsItem.Name,
                        Debit = dataTable.Rows[i][2].ToDecimal(),
                        Credit = dataTable.Rows[i][3].ToDecimal(),
                    };
                    customerFirstInventoryArticles.Add(customerFirstInventoryArticle);
                }

                return new JsonResultModel()
                {
                    status = 200,
                    result = System.Text.Json.JsonSerializer.Serialize(customerFirstInventoryArticles)
                };
            }
            else if (tableTypeName == "TagCount")
            {
                // A row counts as blank only when every cell is empty, and blank rows are skipped.
                // Any other row must carry a tag id in column 4.
                var tagModels = new List<TagModel>();
                for (int i = 0; i < dataTable.Rows.Count; i++)
                {
                    var incompleteRow = true;
                    for (int j = 0; j < dataTable.Rows[i].ItemArray.Length; j++)
                    {
                        if (dataTable.Rows[i][j].IsNotEmpty())
                            incompleteRow = false;
                    }

                    if (incompleteRow)
                        continue;

                    var tagModel = new TagModel();

                    if (dataTable.Rows[i][4].IsEmpty())
                        return RaiseApplicationError(new ErrorApiModel
                        {
                            Message = string.Format(_translate.Format_Row_TagIdNotEntered, i + 1)
                        });

                    tagModel.ProductId = dataTable.Rows[i][1].ToStringEmpty();
                    tagModel.ProductName = dataTable.Rows[i][2].ToStringEmpty();
                    tagModel.UnitName = dataTable.Rows[i][3].ToStringEmpty();
                    tagModel.TagId = dataTable.Rows[i][4].ToLong();
                    // An empty count cell stays null, which keeps a count that was never entered
                    // apart from an entered count of zero.
                    tagModel.FirstCounting =
                        dataTable.Rows[i][5].IsNotEmpty() ? dataTable.Rows[i][5].ToDecimal() : null;
                    tagModel.SecondCounting =
                        dataTable.Rows[i][6].IsNotEmpty() ? dataTable.Rows[i][6].ToDecimal() : null;
                    tagModels.Add(tagModel);
                }

                return new JsonResultModel()
                    {status = 200, result = System.Text.Json.JsonSerializer.Serialize(tagModels)};
            }
            else if (tableTypeName == "Translate" )
            {
                // ویرایش جدول ترجمه در سامانه
                var lang = data[1];
                // A row is used only when columns 0, 1 and 2 are all filled. Column 0 is only
                // tested and never stored. Column 1 becomes the value and column 2 the token code.
                var dictionaryItems = new List<DictionaryDto>();
                for (var i = 0; i < dataTable.Rows.Count; i++)
                {
                    // موارد زیر نباید خالی باشد
                    if (dataTable.Rows[i][0].IsNotEmpty() && dataTable.Rows[i][1].IsNotEmpty() && dataTable.Rows[i][2].IsNotEmpty())
                    {
                        dictionaryItems.Add(new DictionaryDto()
                            {Value = dataTable.Rows[i][1].ToString(), TokenCode = dataTable.Rows[i][2].ToLong(-1)});
                    }
                }
                // The language comes from the second key segment and applies to every item in the
                // batch.
                var command = new CreateDictionaryCommand()
                {
                    DictionaryItems = dictionaryItems,
                    Language = lang
                };
                // The command's response is not inspected. The branch reports success with result
                // "1" once the send completes without throwing.
                await _mediator.Send(command);
                return new JsonResultModel() { status = 200, result = "1" };
            }

            // A key whose first segment names no known table type falls through to here and gets
            // status 200 with no result.
            return new JsonResultModel {status = 200};
        }
    }
}
