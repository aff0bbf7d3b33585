/*
 * Turns an uploaded Excel workbook into typed rows for one of many import screens, chosen by the
 * first dash-separated segment of the model's key. The base64 payload is decoded into a DataTable,
 * and each switch branch walks its rows by fixed column positions, skips blank rows where it
 * chooses to, and maps cells onto a view or parameter model. Most branches return the built list
 * serialized as JSON with status 200 so the caller can review it before saving. The product branch
 * instead validates and inserts rows, and the translation branch stores dictionary entries
 * directly. A validation failure returns an application error naming the row, and nothing is
 * returned for the rows already read.
 */
using System.Data;
using System.Text.Json;
using ClosedXML.Excel;
using Microsoft.FeatureManagement.FeatureFilters;
using NReco.PdfGenerator;
using NUglify.Helpers;
using Utils;
using RENNOTIA.Valtelix.Application.Features.Accounting.DetailAccount.Queries;
using RENNOTIA.Valtelix.Application.Features.Accounting.SubsidiaryAccount.Queries;
using RENNOTIA.Valtelix.Application.Features.Translation.Dictionary.Commands;
using RENNOTIA.Valtelix.Application.Features.WareHouse.Product.Queries;
using RENNOTIA.Valtelix.Application.Features.WareHouse.Store.Queries;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Model.WareHouse;
using RENNOTIA.Valtelix.UI.Utils;
using RENNOTIA.Valtelix.UI.Models;

namespace RENNOTIA.Valtelix.UI.Services.v1
{
    /// <summary>
    /// Results reach the UI as a JsonResultModel: status 200 with an optional JSON payload, or an
    /// error built by RaiseApplicationError.
    /// </summary>
    public class GeneralApi : BaseApi
    {
        /// <summary>
        /// Dispatches on the key's first segment. The "Product" and "Translate" branches write
        /// data. Every other branch only parses and returns what it read. Each error path returns
        /// at once, so the caller gets either the whole parsed list or a single error.
        /// </summary>
        public async Task<JsonResultModel> ImportExcel(ImportExcelModel model)
        {
            // Number of decimal places of the base currency. The DiscountList and BankConflict
            // branches compare the number of fractional digits in entered values against it.
            var fractionCount = LoginInfo.BaseCurrencyDecimalCount;
            // Segment 0 selects the branch and later segments carry branch arguments. For example,
            // "StoreInputArticle-3" gives parameter[1] = "3" as the decimal digit count. Branches
            // that read parameter[1] to parameter[3] need those segments to be present.
            string[] parameter = model.Key.Split('-');

            // Decodes the base64 upload and reads it into a DataTable, passing true as the second
            // argument. Every branch then addresses cells by zero-based column position, so the
            // template's column order is what ties a cell to a field.
            var dataTable = global::Utils.TeamTools.ImportExcel(model.Base64.FromBase64(), true);

            // A key matching no case falls through to the plain status-200 result at the end of
            // the method.
            switch (parameter[0])
            {
                // Product rows: columns 0 to 19 map onto a ProductParamModel. Every row is
                // validated before anything is inserted.
                case "Product":

                    {
                        // Holds rows that passed validation. Insertion waits until the loop ends,
                        // so one invalid row aborts the whole file and nothing is saved.
                        var productList = new List<ProductParamModel>();

                        for (int i = 0; i < dataTable.Rows.Count; i++)
                        {
                            // A row with no product Id in column 0 counts as blank and is skipped;
                            // its row number still counts in error messages.
                            if (dataTable.Rows[i][0].IsEmpty())
                                continue;

                            var product = new ProductParamModel();

                            // Id, technical code, tax Id and name are copied as text from columns
                            // 0 to 3.
                            product.Id = dataTable.Rows[i][0].ToStringEmpty();
                            product.TechnicalCode = dataTable.Rows[i][1].ToStringEmpty();
                            product.TaxId = dataTable.Rows[i][2].ToStringEmpty();
                            product.Name = dataTable.Rows[i][3].ToStringEmpty();
                            // An empty serial-state cell defaults to "0". Any other text is kept
                            // unchanged for the validator to judge.
                            product.StateSerial = dataTable.Rows[i][4].IsEmpty()
                                ? "0"
                                : dataTable.Rows[i][4].ToStringEmpty();

                            // Column 5 holds comma-separated barcodes. For example, "A1,B2" adds
                            // two codes and sets BarcodeType to 2. An empty cell adds none and
                            // leaves type 0.
                            if (dataTable.Rows[i][5].IsNotEmpty())
                            {
                                dataTable.Rows[i][5].ToStringEmpty().Split(',').ForEach(code =>
                                {
                                    product.BarcodeCode.Add(code);
                                });

                                product.BarcodeType = 2;
                            }
                            else
                                product.BarcodeType = 0;

                            // Group, unit and tax-type columns are numeric codes converted with
                            // ToLong.
                            product.CodeGroup = dataTable.Rows[i][6].ToLong();

                            product.UnitCode = dataTable.Rows[i][7].ToLong();

                            product.TaxTypeCode = dataTable.Rows[i][8].ToLong();

                            // Only the exact text "1" marks tax as included in the price. Anything
                            // else, including an empty cell, gives false.
                            product.TaxInPrice = dataTable.Rows[i][9].ToStringEmpty() == "1";

                            // Column 10 is optional. When filled, it is split on commas the same
                            // way as the barcodes.
                            if (dataTable.Rows[i][10].IsNotEmpty())
                                dataTable.Rows[i][10].ToStringEmpty().Split(',').ForEach(code =>
                                {
                                    product.AppearanceTypeCode.Add(code);
                                });

                            // Buy and sale prices come from columns 11 and 12 as decimals.
                            product.BuyPrice = dataTable.Rows[i][11].ToDecimal();

                            product.SalePrice = dataTable.Rows[i][12].ToDecimal();

                            // A negative alarm count is stored as null, while zero and positive
                            // values are kept. For example, -1 gives null and 5 gives 5.
                            product.OrderCountAlarm = dataTable.Rows[i][13].ToLong() < 0 ? null : dataTable.Rows[i][13].ToLong();

                            // Shelf, made, model and summary text follow in columns 15 to 18,
                            // after the default order count in column 14.
                            product.OrderCountDefault = dataTable.Rows[i][14].ToLong();

                            product.Shelf = dataTable.Rows[i][15].ToStringEmpty();

                            product.Made = dataTable.Rows[i][16].ToStringEmpty();

                            product.Model = dataTable.Rows[i][17].ToStringEmpty();

                            product.Summery = dataTable.Rows[i][18].ToStringEmpty();

                            // Only the text "2" in column 19 marks the row as a service.
                            product.IsServices = dataTable.Rows[i][19].ToStringEmpty() == "2";

                            // Services receive default settings from the sale service before
                            // validation. Goods have their account, cost center and project codes
                            // cleared, so validation sees none of them.
                            if (product.IsServices)
                                await _saleServices.SetServiceDefaultSettingAsync(product);
                            else
                            {
                                product.MoainCode = null;
                                product.TafsilCode = null;
                                product.CostCenterCode = null;
                                product.ProjectCode = null;
                            }

                            // Each row is validated as an insert on its own; rows are not checked
                            // against each other here.
                            ResultModel validation = await _saleServices.ValidationProductAsync(product, EnumManager.OperationMode.Insert);

                            if (!validation.Result)
                            {
                                // Prefixes every message with the translated row label and the
                                // one-based row number. For example, the third data row (i = 2)
                                // yields the label, then 3, then the message.
                                for (int j = 0; j < validation.ErrorMessage.Count; j++)
                                {
                                    validation.ErrorMessage[j] =
                                        $"{_translate.GetValue("ردیف")} {i + 1} {validation.ErrorMessage[j]}";
                                }

                                // Messages and descriptions are joined with HTML line breaks so
                                // that all of one row's problems show together.
                                return RaiseApplicationError(new ErrorApiModel()
                                {
                                    Message = validation.ErrorMessage.Join("<br />"),
                                    Description = validation.ErrorDescription.Join("<br />"),
                                });
                            }
                            else
                                productList.Add(product);
                        }

                        // Inserts the whole list in a single call once every row has passed, with
                        // true as the second argument.
                        ResultModel resultList = await _saleServices.InsertProductListAsync(productList, true);

                        // An insert failure is reported in the same joined form as a validation
                        // failure.
                        if (!resultList.Result)
                        {
                            return RaiseApplicationError(new ErrorApiModel()
                            {
                                Message = resultList.ErrorMessage.Join("<br />"),
                                Description = resultList.ErrorDescription.Join("<br />"),
                            });
                        }

                        // On success the branch breaks and the method returns the bare status-200
                        // result with no serialized payload.
                        break;
                    }
                // Sale invoice lines for review. parameter[1] and parameter[2] select product tax
                // data, with parameter[2] read through GetSystemDate. parameter[3] is the currency
                // decimal count.
                case "SaleArticle":
                    {
                        // Units are loaded once and matched by exact name for each row.
                        var units = await _saleServices.GetUnitListAsync();
                        // Tax and toll rows are fetched once for all products.
                        // GetSystemDate().Value requires parameter[2] to yield a date.
                        var productTaxes = await _saleServices.GetProductTaxAsync(parameter[2].
                            GetSystemDate().Value, parameter[1].ToLong());
                        // When this flag is true, two extra columns (amount in main unit and main
                        // unit name) sit after Amount. Every later column then shifts right by
                        // two.
                        var variableRateArticleAllowed = (await _mediator.Send(new
                            IsVariableRateUnitProductExistsQuery())).Data;

                        var articleList = new List<SaleArticleViewModel>();

                        var decimalDigitCount = parameter[3].ToLong();

                        for (int i = 0; i < dataTable.Rows.Count; i++)
                        {
                            // A row is skipped when column 1 (product Id) is empty. Column 0 is
                            // never read in this branch.
                            if (dataTable.Rows[i][1].IsEmpty())
                                continue;

                            var artikl = new SaleArticleViewModel();
                            // Index keeps the one-based row position, so skipped rows leave gaps
                            // in the numbering.
                            artikl.Index = i + 1;
                            // colIndex advances through the columns in order. With the flag off,
                            // Amount is column 8 and Price column 9. With it on, Price moves to
                            // column 11.
                            int colIndex = 1;
                            artikl.ProductId = dataTable.Rows[i][colIndex++].ToString();
                            artikl.ProductName = dataTable.Rows[i][colIndex++].ToString();
                            artikl.ProductSerialNumber = dataTable.Rows[i][colIndex++].ToString();
                            artikl.TrackingDate = dataTable.Rows[i][colIndex++].ToString();
                            artikl.TrackingCode = dataTable.Rows[i][colIndex++].ToString();
                            artikl.ExpireDate = dataTable.Rows[i][colIndex++].ToString();

                            artikl.UnitName = dataTable.Rows[i][colIndex++].ToString();
                            var unitModel =
                                units.FirstOrDefault(u => u.Name == artikl.UnitName);
                            var productTax =
                                productTaxes.FirstOrDefault(t => t.ProductId == artikl.ProductId);
                            // An unknown unit name aborts the import. A product with no tax entry
                            // is not an error.
                            if (unitModel is null)
                                return RaiseApplicationError(new ErrorApiModel()
                                {
                                    Message = string.Format(_translate.Format_Row_UnitNameNotValid,
                                        i)
                                });
                            artikl.UnitCode = unitModel.Code;

                            artikl.Amount = dataTable.Rows[i][colIndex++].ToDecimal();
                            if (variableRateArticleAllowed)
                            {
                                artikl.AmountInMainUnit = dataTable.Rows[i][colIndex++].ToDecimal();
                                artikl.MainUnitName = dataTable.Rows[i][colIndex++].ToStringEmpty();
                            }
                            // Price and MainPrice start equal, both taken from the same cell.
                            artikl.Price = artikl.MainPrice = dataTable.Rows[i][colIndex++].ToDecimal();
                            artikl.SumPrice = dataTable.Rows[i][colIndex++].ToDecimal();
                            // A zero or empty total is derived as price times amount. For example,
                            // price 12.5 and amount 4 give 50. A non-zero total is kept as
                            // entered, even if it differs from the product.
                            if (artikl.SumPrice == 0)
                                artikl.SumPrice = artikl.Price * artikl.Amount;
                            // Discount, value added and net price are read as entered and are not
                            // recomputed from price or total.
                            artikl.Discount = dataTable.Rows[i][colIndex++].ToDecimal();
                            artikl.ValueAdded = dataTable.Rows[i][colIndex++].ToDecimal();
                            artikl.NetPrice = dataTable.Rows[i][colIndex++].ToDecimal();
                            artikl.Summery = dataTable.Rows[i][colIndex++].ToString();
                            // The null-conditional access leaves tax and toll null when the
                            // product has no row in productTaxes.
                            artikl.ProductTax = productTax?.Tax.ToDecimal();
                            artikl.ProductToll = productTax?.Toll.ToDecimal();

                            // Every line carries the decimal count taken from the key.
                            artikl.CurrencyDecimalCount = decimalDigitCount.ToInt();

                            articleList.Add(artikl);
                        }
                        // The lines are returned serialized for the UI; nothing is stored here.
                        return new JsonResultModel()
                        {
                            status = 200,
                            result = JsonSerializer.Serialize(articleList)
                        };
                    }
                // Store receipt lines. The layout matches SaleArticle through SumPrice, with
                // Summery directly after it and no discount, value-added, net-price or tax
                // columns.
                case "StoreInputArticle":
                    {
                        var units = await _saleServices.GetUnitListAsync();

                        var articleList = new List<SaleArticleViewModel>();

                        // parameter[1] is the decimal count, with 0 passed as ToLong's default
                        // argument.
                        var decimalDigitCount = parameter[1].ToLong(0);
                        var variableRateArticleAllowed = (await _mediator.Send(new
                            IsVariableRateUnitProductExistsQuery())).Data;

                        for (int i = 0; i < dataTable.Rows.Count; i++)
                        {
                            // Blank rows are detected by column 1 (product Id), as in the sale
                            // branch.
                            if (dataTable.Rows[i][1].IsEmpty())
                                continue;

                            var artikl = new SaleArticleViewModel();
                            artikl.Index = i + 1;
                            int colIndex = 1;
                            // Product Id, name, serial, tracking date, tracking code and expire
                            // date occupy columns 1 to 6.
                            artikl.ProductId = dataTable.Rows[i][colIndex++].ToString();
                            artikl.ProductName = dataTable.Rows[i][colIndex++].ToString();
                            artikl.ProductSerialNumber = dataTable.Rows[i][colIndex++].ToString();
                            artikl.TrackingDate = dataTable.Rows[i][colIndex++].ToString();
                            artikl.TrackingCode = dataTable.Rows[i][colIndex++].ToString();
                            artikl.ExpireDate = dataTable.Rows[i][colIndex++].ToString();

                            artikl.UnitName = dataTable.Rows[i][colIndex++].ToString();
                            var unitModel =
                                units.FirstOrDefault(u => u.Name == artikl.UnitName);
                            // A unit name not found in the unit list stops the import at this row.
                            if (unitModel is null)
                                return RaiseApplicationError(new ErrorApiModel()
                                {
                                    Message = string.Format(_translate.Format_Row_UnitNameNotValid,
                                        i)
                                });
                            artikl.UnitCode = unitModel.Code;

                            artikl.Amount = dataTable.Rows[i][colIndex++].ToDecimal();
                            // The same variable-rate flag shifts Price, SumPrice and Summery right
                            // by two columns when true.
                            if (variableRateArticleAllowed)
                            {
                                artikl.AmountInMainUnit = dataTable.Rows[i][colIndex++].ToDecimal();
                                artikl.MainUnitName = dataTable.Rows[i][colIndex++].ToStringEmpty();
                            }
                            artikl.Price = artikl.MainPrice = dataTable.Rows[i][colIndex++].ToDecimal();
                            artikl.SumPrice = dataTable.Rows[i][colIndex++].ToDecimal();
                            // A zero or empty total is derived as price times amount, as for sale
                            // lines.
                            if (artikl.SumPrice == 0)
                                artikl.SumPrice = artikl.Price * artikl.Amount;
                            artikl.Summery = dataTable.Rows[i][colIndex++].ToString();

                            artikl.CurrencyDecimalCount = decimalDigitCount.ToInt();

                            articleList.Add(artikl);
                        }
                        return new JsonResultModel()
                        {
                            status = 200,
                            result = JsonSerializer.Serialize(articleList)
                        };
                    }
                // Store issue lines carry no price columns. Summery follows Amount, or follows the
                // two main-unit columns when the flag is on, and no currency decimal count is set.
                case "StoreOutputArticle":
                    {
                        var units = await _saleServices.GetUnitListAsync();
                        var variableRateArticleAllowed = (await _mediator.Send(new
                            IsVariableRateUnitProductExistsQuery())).Data;

                        var articleList = new List<SaleArticleViewModel>();

                        for (int i = 0; i < dataTable.Rows.Count; i++)
                        {
                            if (dataTable.Rows[i][1].IsEmpty())
                                continue;

                            var articleOut = new SaleArticleViewModel();
                            // Index is the one-based sheet row, kept so the UI can point back to
                            // it.
                            articleOut.Index = i + 1;
                            int colIndex = 1;
                            articleOut.ProductId = dataTable.Rows[i][colIndex++].ToString();
                            articleOut.ProductName = dataTable.Rows[i][colIndex++].ToString();
                            articleOut.ProductSerialNumber = dataTable.Rows[i][colIndex++].ToString();
                            articleOut.TrackingDate = dataTable.Rows[i][colIndex++].ToString();
                            articleOut.TrackingCode = dataTable.Rows[i][colIndex++].ToString();
                            articleOut.ExpireDate = dataTable.Rows[i][colIndex++].ToString();

                            articleOut.UnitName = dataTable.Rows[i][colIndex++].ToString();
                            var unitModel =
                                units.FirstOrDefault(u => u.Name == articleOut.UnitName);
                            if (unitModel is null)
                                return RaiseApplicationError(new ErrorApiModel()
                                {
                                    Message = string.Format(_translate.Format_Row_UnitNameNotValid,
                                        i)
                                });
                            articleOut.UnitCode = unitModel.Code;

                            // Only the quantity is read as a number in this branch. Every other
                            // field stays text.
                            articleOut.Amount = dataTable.Rows[i][colIndex++].ToDecimal();
                            if (variableRateArticleAllowed)
                            {
                                articleOut.AmountInMainUnit = dataTable.Rows[i][colIndex++].ToDecimal();
                                articleOut.MainUnitName = dataTable.Rows[i][colIndex++].ToStringEmpty();
                            }
                            articleOut.Summery = dataTable.Rows[i][colIndex++].ToString();

                            articleList.Add(articleOut);
                        }
                        return new JsonResultModel()
                        {
                            status = 200,
                            result = JsonSerializer.Serialize(articleList)
                        };
                    }

                // Price list rows. Empty rows are not skipped here. Every row the DataTable holds
                // must carry a product code (column 0), an Id (column 1) and a unit code (column
                // 4), checked in that order.
                case "PriceList":
                    {

                        var priceList = new List<PriceModel>();

                        for (int i = 0; i < dataTable.Rows.Count; i++)
                        {

                            var price = new PriceModel();

                            if (dataTable.Rows[i][0].IsEmpty())
                            {
                                // Each missing required cell returns at once with the one-based
                                // row number.
                                return RaiseApplicationError(new ErrorApiModel()
                                {
                                    Message = string.Format(_translate.Format_Row_ProductCodeNotEntered, i + 1)
                                });
                            }

                            if (dataTable.Rows[i][1].IsEmpty())
                            {
                                return RaiseApplicationError(new ErrorApiModel()
                                {
                                    Message = string.Format(_translate.Format_Row_IdNotEntered, i + 1)
                                });
                            }

                            if (dataTable.Rows[i][4].IsEmpty())
                            {
                                return RaiseApplicationError(new ErrorApiModel()
                                {
                                    Message = string.Format(_translate.Format_Row_UnitCodeNotEntered, i + 1)
                                });
                            }

                            // Product and unit codes are numeric, while the Id stays text.
                            price.ProductCode = dataTable.Rows[i][0].ToLong();

                            price.ProductId = dataTable.Rows[i][1].ToStringEmpty();

                            // Name and unit name come from columns 2 and 3. They are assigned out
                            // of order here, but each reads its own column.
                            price.UnitName = dataTable.Rows[i][3].ToStringEmpty();

                            price.ProductName = dataTable.Rows[i][2].ToStringEmpty();

                            price.UnitCode = dataTable.Rows[i][4].ToLong();

                            // Last purchase price is column 5, and Price0 through Price6 follow in
                            // columns 6 to 12.
                            price.LastPriceIn = dataTable.Rows[i][5].ToDecimal();

                            price.Price0 = dataTable.Rows[i][6].ToDecimal();

                            price.Price1 = dataTable.Rows[i][7].ToDecimal();

                            price.Price2 = dataTable.Rows[i][8].ToDecimal();

                            price.Price3 = dataTable.Rows[i][9].ToDecimal();

                            price.Price4 = dataTable.Rows[i][10].ToDecimal();

                            price.Price5 = dataTable.Rows[i][11].ToDecimal();

                            price.Price6 = dataTable.Rows[i][12].ToDecimal();

                            priceList.Add(price);
                        }

                        return new JsonResultModel()
                        {
                            status = 200,
                            result = JsonSerializer.Serialize(priceList)
                        };

                    }
                // Accounting voucher lines. The column layout depends on whether the logged-in
                // company uses a currency system.
                case "AccountingArticle":
                    {
                        var articleList = new List<AccountingArticleViewModel>();

                        for (int i = 0; i < dataTable.Rows.Count; i++)
                        {
                            // Column 1 (subsidiary account code) being empty marks a blank row.
                            // Column 0 is not read.
                            if (dataTable.Rows[i][1].IsEmpty())
                                continue;

                            var article = new AccountingArticleViewModel();
                            article.Index = i + 1;
                            article.SubsidiaryAccountCode = dataTable.Rows[i][1].ToLong();
                            // Detail, cost-center and project ids stay unset when their cells are
                            // empty rather than becoming 0.
                            if (dataTable.Rows[i][2].IsNotEmpty())
                                article.DetailAccountId = dataTable.Rows[i][2].ToLong();
                            if (dataTable.Rows[i][3].IsNotEmpty())
                                article.CostCenterAccountId = dataTable.Rows[i][3].ToLong();
                            if (dataTable.Rows[i][4].IsNotEmpty())
                                article.ProjectAccountId = dataTable.Rows[i][4].ToLong();
                            article.Summary = dataTable.Rows[i][5].ToString();
                            // Debit and credit in columns 6 and 7 are base amounts. They are
                            // replaced below when the row is in a foreign currency.
                            article.Debit = dataTable.Rows[i][6].ToDecimal();
                            article.Credit = dataTable.Rows[i][7].ToDecimal();

                            // With a currency system, column 9 is the rate, 10 and 11 are the
                            // currency debit and credit, and 12 and 13 are tracking code and date.
                            // Without it, tracking code and date sit at columns 8 and 9.
                            if (LoginInfo.HasCurrencySystem)
                            {
                                // A detail account fixes the row's currency. Without one, the base
                                // currency applies.
                                if (article.DetailAccountId.HasValue)
                                {
                                    var detailAccount = (await _mediator.Send(new GetDetailAccountQuery()
                                    {
                                        Id = article.DetailAccountId.Value
                                    }))?.Data;
                                    // A missing detail account, or one whose Code is not positive,
                                    // aborts with the one-based row number.
                                    if (detailAccount is null || detailAccount.Code <= 0)
                                    {
                                        return RaiseApplicationError(new ErrorApiModel()
                                        {
                                            Message =
                                                string.Format(_translate.Format_Row_TafsilNameNotValid, i + 1)
                                        });
                                    }
                                    // Currency code, name and decimal count are copied from the
                                    // detail account.
                                    article.CurrencyCode = detailAccount.CurrencyTypeCode;
                                    article.CurrencyName = detailAccount.CurrencyTypeName;
                                    article.CurrencyDecimalCount = detailAccount.CurrencyTypeDecimalCount;

                                }
                                else
                                {
                                    article.CurrencyCode = LoginInfo.BaseCurrencyCode;
                                    article.CurrencyName = LoginInfo.BaseCurrencyName;
                                    article.CurrencyDecimalCount = LoginInfo.BaseCurrencyDecimalCount;
                                }

                                // The rate passes 1 as ToDecimal's default argument.
                                article.CurrencyRate = dataTable.Rows[i][9].ToDecimal(1);
                                // For a foreign currency, base amounts are recomputed as currency
                                // amount times rate. For example, a currency debit of 200 at rate
                                // 3 gives Debit 600. Base-currency rows keep the debit and credit
                                // entered in columns 6 and 7.
                                if (article.CurrencyCode != LoginInfo.BaseCurrencyCode)
                                {
                                    article.CurrencyDebit = dataTable.Rows[i][10].ToStringEmpty();
                                    article.CurrencyCredit = dataTable.Rows[i][11].ToStringEmpty();
                                    article.Debit = article.CurrencyDebit.ToDecimal() * article.CurrencyRate.ToDecimal(1);
                                    article.Credit = article.CurrencyCredit.ToDecimal() * article.CurrencyRate.ToDecimal(1);
                                }
                                
                                article.TrackingCode = dataTable.Rows[i][12].ToStringEmpty();
                                article.TrackingDate = dataTable.Rows[i][13].ToStringEmpty();
                            }
                            else
                            {
                                // Without a currency system every row is in the base currency at
                                // rate 1.
                                article.CurrencyCode = LoginInfo.BaseCurrencyCode;
                                article.CurrencyName = LoginInfo.BaseCurrencyName;
                                article.CurrencyRate = 1;
                                article.TrackingCode = dataTable.Rows[i][8].ToStringEmpty();
                                article.TrackingDate = dataTable.Rows[i][9].ToStringEmpty();
                            }

                            // Non-currency rows take the base decimal count here. Currency rows
                            // already set it in one of the branches above.
                            if (!LoginInfo.HasCurrencySystem)
                                article.CurrencyDecimalCount = LoginInfo.BaseCurrencyDecimalCount;

                            articleList.Add(article);
                        }
                        return new JsonResultModel()
                        {
                            status = 200,
                            result = JsonSerializer.Serialize(articleList)
                        };
                    }

                // Serial and tracking rows for a single product, checked against that product's
                // serial-state text.
                case "SerialNumber":
                    {
                        var serialNumberImportList = new List<ProductInventoryModelWithTracking>();

                        // parameter[1] is the product code. The loaded product's StateSerial text
                        // decides which columns are required or forbidden.
                        var productCode = parameter[1];

                        var productItem = await _saleServices.GetProductAsync(productCode.ToLong(), "", false);
                        var stateSerial = productItem.StateSerial.ToStringEmpty();
                        // Errors accumulate across all rows and are reported together, unlike the
                        // branches that stop at the first bad row.
                        var messageResult = new ResultModel();

                        for (int i = 0; i < dataTable.Rows.Count; i++)
                        {
                            // A row is blank only when all five columns 0 to 4 are empty.
                            if (dataTable.Rows[i][0].IsEmpty() && dataTable.Rows[i][1].IsEmpty() && dataTable.Rows[i][2].IsEmpty() && dataTable.Rows[i][3].IsEmpty() && dataTable.Rows[i][4].IsEmpty())
                                continue;

                            // A state containing '1' or '2' requires a serial or part number in
                            // column 0.
                            if ((stateSerial.Contains('1') || stateSerial.Contains('2')) && dataTable.Rows[i][0].IsEmpty())
                                messageResult.ErrorMessage.Add(string.Format(_translate.EnterSerialOrPart, i + 1));

                            // A state containing '1' allows only an amount of 1 when an amount is
                            // given.
                            if (stateSerial.Contains('1') && dataTable.Rows[i][1].IsNotEmpty() && dataTable.Rows[i][1].ToDecimal() != 1)
                                messageResult.ErrorMessage.Add(string.Format(_translate.SerialTrackingHasOneAmount, i + 1));

                            // An expire date in column 2 is accepted only when the state contains
                            // '3'.
                            if (!stateSerial.Contains('3') && dataTable.Rows[i][2].IsNotEmpty())
                                messageResult.ErrorMessage.Add(string.Format(_translate.TrackingHasNoExpireDate, i + 1));

                            // A state of exactly "3" forbids a serial. A combined state such as
                            // "13" does not trigger this check.
                            if (stateSerial == "3" && dataTable.Rows[i][0].ToStringEmpty().IsNotEmpty())
                                messageResult.ErrorMessage.Add(string.Format(_translate.ExpireDateTrackingHasNoSerial, i + 1));




                            // The model is built even for rows that recorded errors. The whole
                            // list is dropped below if any error exists.
                            var productInventoryModelWithTracking = new ProductInventoryModelWithTracking();

                            productInventoryModelWithTracking.SerialNumber = dataTable.Rows[i][0].ToStringEmpty();
                            // When the state contains '1', the count is forced to 1. Otherwise it
                            // comes from column 1 with 1 as the default argument; for example,
                            // state "2" with amount 5 gives Count 5.
                            productInventoryModelWithTracking.Count = stateSerial.Contains('1') ? 1 :
                            dataTable.Rows[i][1].ToDecimal(1);
                            productInventoryModelWithTracking.ExpireDate = dataTable.Rows[i][2].ToStringEmpty();
                            productInventoryModelWithTracking.TrackingCode = dataTable.Rows[i][3].ToStringEmpty();
                            productInventoryModelWithTracking.TrackingDate = dataTable.Rows[i][4].ToStringEmpty();

                            serialNumberImportList.Add(productInventoryModelWithTracking);

                        }

                        // All collected messages are returned at once, joined with HTML breaks.
                        if (messageResult.ErrorMessage.Count > 0)
                            return RaiseApplicationError(new ErrorApiModel()
                            {
                                Message = messageResult.ErrorMessage.Join("<br />")
                            });

                        return new JsonResultModel() { status = 200, result = JsonSerializer.Serialize(serialNumberImportList) };
                    }
                // Tax rates by date. The four columns are mapped with no blank-row skipping and no
                // validation.
                case "TaxDetail":
                    {
                        var taxDetailList = new List<TaxDetailModel>();

                        for (int i = 0; i < dataTable.Rows.Count; i++)
                        {

                            var taxDetail = new TaxDetailModel();

                            // The from-date stays as local text and is not parsed.
                            taxDetail.FromDateLocal = dataTable.Rows[i][0].ToStringEmpty();

                            taxDetail.TaxValue = dataTable.Rows[i][1].ToDecimal();

                            taxDetail.TollValue = dataTable.Rows[i][2].ToDecimal();

                            taxDetail.Description = dataTable.Rows[i][3].ToStringEmpty();

                            taxDetailList.Add(taxDetail);
                        }

                        return new JsonResultModel()
                        {
                            status = 200,
                            result = JsonSerializer.Serialize(taxDetailList)
                        };

                    }

                // Tax invoice headers: sixteen columns mapped by position with no validation.
                // Column 0 is IdFactor, the same field the TaxExcelArticle rows carry in their
                // column 0.
                case "TaxExcelDoc":
                    {
                        var taxFactorModelList = new List<TaxFactorModel>();

                        for (int i = 0; i < dataTable.Rows.Count; i++)
                        {

                            var taxFactorModel = new TaxFactorModel();
                            taxFactorModel.IdFactor = dataTable.Rows[i][0].ToLong();
                            // Dates, identity numbers, branch, postal and customs codes, seller
                            // number and pay type are kept as text.
                            taxFactorModel.DateFactor = dataTable.Rows[i][1].ToStringEmpty();
                            taxFactorModel.DateFactorRef = dataTable.Rows[i][2].ToStringEmpty();
                            taxFactorModel.TaxIdRef = dataTable.Rows[i][3].ToStringEmpty();
                            taxFactorModel.PersonType = dataTable.Rows[i][4].ToStringEmpty();
                            taxFactorModel.NatCode = dataTable.Rows[i][5].ToStringEmpty();
                            taxFactorModel.EconomicCode = dataTable.Rows[i][6].ToStringEmpty();
                            taxFactorModel.BranchCode = dataTable.Rows[i][7].ToStringEmpty();
                            taxFactorModel.PostalCode = dataTable.Rows[i][8].ToStringEmpty();
                            taxFactorModel.BranchCodeCs = dataTable.Rows[i][9].ToStringEmpty();
                            taxFactorModel.CustomLicenseNo = dataTable.Rows[i][10].ToStringEmpty();
                            taxFactorModel.CustomCode = dataTable.Rows[i][11].ToStringEmpty();
                            taxFactorModel.SellerUniqueNo = dataTable.Rows[i][12].ToStringEmpty();
                            taxFactorModel.PayType = dataTable.Rows[i][13].ToStringEmpty();
                            // Cash and credit amounts are converted to whole numbers with ToLong.
                            taxFactorModel.CashAmount = dataTable.Rows[i][14].ToLong();
                            taxFactorModel.CreditAmount = dataTable.Rows[i][15].ToLong();


                            taxFactorModelList.Add(taxFactorModel);

                        }

                        return new JsonResultModel() { status = 200, result = JsonSerializer.Serialize(taxFactorModelList) };
                    }

                // Tax invoice lines mapped by position without validation or blank-row skipping.
                case "TaxExcelArticle":
                    {
                        var taxArticleModelList = new List<TaxArticleModel>();

                        for (int i = 0; i < dataTable.Rows.Count; i++)
                        {

                            var taxArticleModel = new TaxArticleModel();

                            taxArticleModel.IdFactor = dataTable.Rows[i][0].ToLong();
                            taxArticleModel.PartTaxId = dataTable.Rows[i][1].ToStringEmpty();
                            taxArticleModel.PartDesc = dataTable.Rows[i][2].ToStringEmpty();
                            // Quantity, price and currency quantity go through ToLong, so they are
                            // whole numbers.
                            taxArticleModel.Qty = dataTable.Rows[i][3].ToLong();
                            taxArticleModel.UnitName = dataTable.Rows[i][4].ToStringEmpty();
                            taxArticleModel.Price = dataTable.Rows[i][5].ToLong();
                            taxArticleModel.CurrencyQty = dataTable.Rows[i][6].ToLong();
                            taxArticleModel.CurrencyType = dataTable.Rows[i][7].ToStringEmpty();
                            // The last four numeric fields pass 0 as the ToLong default argument.
                            taxArticleModel.CurrencyRate = dataTable.Rows[i][8].ToLong(0);
                            taxArticleModel.DiscountAmount = dataTable.Rows[i][9].ToLong(0);
                            taxArticleModel.TaxRate = dataTable.Rows[i][10].ToLong(0);
                            taxArticleModel.CashAmount = dataTable.Rows[i][11].ToLong(0);


                            taxArticleModelList.Add(taxArticleModel);
                        }

                        return new JsonResultModel() { status = 200, result = JsonSerializer.Serialize(taxArticleModelList) };
                    }

                // Product discount rows. Each product Id is resolved against the price list before
                // it is accepted.
                case "DiscountList":
                    {
                        // The price list supplies the ProductCode and CodePart for each product
                        // Id.
                        var priceList = await _saleServices.GetPriceListAsync();
                        var discountList = new List<DiscountListProductModel>();
                        for (int i = 0; i < dataTable.Rows.Count; i++)
                        {
                            // A row is skipped only if Id, amount and type are all empty. A partly
                            // filled row must have all three.
                            if (dataTable.Rows[i][1].IsEmpty() && dataTable.Rows[i][4].IsEmpty() &&
                                dataTable.Rows[i][5].IsEmpty())
                                continue;

                            if (dataTable.Rows[i][1].IsEmpty())
                                return RaiseApplicationError(new ErrorApiModel()
                                {
                                    Message = string.Format(_translate.Format_Row_ProductIdNotEnteredCorrectly, i + 1)
                                });

                            if (dataTable.Rows[i][4].IsEmpty())
                                return RaiseApplicationError(new ErrorApiModel()
                                {
                                    Message = string.Format(_translate.PercentAmountNotEntered, i + 1)
                                });

                            if (dataTable.Rows[i][5].IsEmpty())
                                return RaiseApplicationError(new ErrorApiModel()
                                {
                                    Message = string.Format(_translate.DiscountTypeNotEntered, i + 1)
                                });

                            var productId = dataTable.Rows[i][1].ToString();
                            var percentAmount = dataTable.Rows[i][4].ToString();
                            var discountType = dataTable.Rows[i][5].ToString();

                            // -1 marks a type text that has not yet matched either label.
                            var discountTypeNum = -1;
                            var priceModel = priceList.Find(p => p.ProductId == productId);

                            // An Id missing from the price list aborts the import.
                            if (priceModel is null)
                                return RaiseApplicationError(new ErrorApiModel()
                                {
                                    Message = string.Format(_translate.ProductIdInvalid, i + 1)
                                });

                            // Fraction digits are checked against the base currency's decimal
                            // count. "12.345" has fraction 345, three digits, so with
                            // fractionCount 2 the row fails; "12.50" gives 50, two digits, and
                            // passes.
                            if (percentAmount.Contains('.'))
                            {
                                long numberLength = percentAmount.Split('.')[1].ToLong();
                                if (numberLength > 0)
                                {
                                    if (fractionCount < numberLength.ToString().Length)
                                        return RaiseApplicationError(new ErrorApiModel()
                                        {
                                            Message = string.Format(_translate.PercentAmountInvalidDecimal, i + 1)
                                        });

                                }
                            }



                            // The type cell must equal one of two translated labels. The first
                            // maps to 1 and the second to 0; any other text leaves -1 and aborts.
                            if (discountType == _translate.GetValue("درصد"))
                                discountTypeNum = 1;

                            if (discountType == _translate.GetValue("مبلغ"))
                                discountTypeNum = 0;

                            if (discountTypeNum == -1)
                                return RaiseApplicationError(new ErrorApiModel()
                                {
                                    Message = string.Format(_translate.DiscountTypeInvalid, i + 1)
                                });

                            // PercentAmount passes -1 as ToDecimal's default argument.
                            discountList.Add(new DiscountListProductModel()
                            {
                                ProductCode = priceModel.ProductCode,
                                CodePart = priceModel.CodePart,
                                PercentAmount = percentAmount.ToDecimal(-1),
                                DiscountType = discountTypeNum
                            });
                        }


                        return new JsonResultModel()
                        {
                            status = 200,
                            result = JsonSerializer.Serialize(discountList)
                        };
                    }

                // Manual bank turnover rows. Column 1 is the date, 2 debit, 3 credit, 4 summary, 5
                // tracking code, 6 description and 7 remaining balance; column 0 is not read.
                case "BankConflict":
                    {
                        var turnoverList = new List<ManualBankTurnoverModel>();

                        for (int i = 0; i < dataTable.Rows.Count; i++)
                        {
                            // A row is skipped only when every cell in it is empty.
                            if (dataTable.Rows[i].ItemArray.All(x => x.IsEmpty()))
                                continue;

                            var trackingDateLocal = dataTable.Rows[i][1];
                            decimal credit = dataTable.Rows[i][3].ToDecimal();
                            decimal debit = dataTable.Rows[i][2].ToDecimal();
                            decimal remained = dataTable.Rows[i][7].ToDecimal();

                            // A missing date stops the import before the amounts are checked.
                            if (trackingDateLocal.IsEmpty())
                                return RaiseApplicationError(new ErrorApiModel()
                                {
                                    Message = string.Format(_translate.ErrorTrackingDateNotEntered, i + 1)
                                });

                            // Exactly one of debit and credit must be positive. Both zero or
                            // negative fails, and both positive fails.
                            if (credit <= 0 && debit <= 0)
                                return RaiseApplicationError(new ErrorApiModel()
                                {
                                    Message = string.Format(_translate.ErrorDebitOrCreditNotEntered, i + 1)
                                });
                            if (credit > 0 && debit > 0)
                                return RaiseApplicationError(new ErrorApiModel()
                                {
                                    Message = string.Format(_translate.ErrorOnlyDebitOrCreditEntered, i + 1)
                                });

                            try
                            {
                                // The date is parsed only as a check and the result is discarded.
                                // Any exception becomes a row error, and the original text is what
                                // gets stored.
                                trackingDateLocal.ToString().GetSystemDate();
                            }
                            catch (Exception err)
                            {
                                return RaiseApplicationError(new ErrorApiModel()
                                {
                                    Message = string.Format(_translate.ErrorTrackingDateInvalid, i + 1)
                                });
                            }

                            // Fraction digits are counted from the decimal's string form. 150.255
                            // gives 255, three digits, which fails when fractionCount is 2; 150.25
                            // passes.
                            if (credit > 0 && credit.ToString().Contains('.'))
                            {
                                var creditCount = credit.ToString().Split('.')[1].ToLong();
                                if (creditCount > 0 && fractionCount < creditCount.ToString().Length)
                                    return RaiseApplicationError(new ErrorApiModel()
                                    {
                                        Message = string.Format(_translate.ErrorCreditInvalidDecimalCount, i + 1)
                                    });
                            }

                            // Debit goes through the same digit check with the same message.
                            if (debit > 0 && debit.ToString().Contains('.'))
                            {
                                var debitCount = debit.ToString().Split('.')[1].ToLong();
                                if (debitCount > 0 && fractionCount < debitCount.ToString().Length)
                                    return RaiseApplicationError(new ErrorApiModel()
                                    {
                                        Message = string.Format(_translate.ErrorCreditInvalidDecimalCount, i + 1)
                                    });
                            }
                            // Index is the one-based row, and the date is kept as the entered
                            // text.
                            turnoverList.Add(new ManualBankTurnoverModel()
                            {
                                Index = i + 1,
                                TrackingDateLocal = trackingDateLocal.ToString(),
                                Credit = credit,
                                Debit = debit,
                                Summery = dataTable.Rows[i][4].ToStringEmpty(),
                                TrackingCode = dataTable.Rows[i][5].ToStringEmpty(),
                                Description = dataTable.Rows[i][6].ToStringEmpty(),
                                Remained = remained,
                            });
                        }

                        return new JsonResultModel()
                        {
                            status = 200,
                            result = JsonSerializer.Serialize(turnoverList)
                        };
                    }

                // Opening stock for a product. Rows name a store and unit as text, and both are
                // resolved to codes.
                case "ProductFirstInventory":
                    {
                        var productFirstInventoryModelList = new List<ProductFirstInventoryModel>();

                        var units = await _saleServices.GetUnitListAsync();
                        // Stores are fetched with PageNo -1 and matched by exact name for each
                        // row.
                        var stores = (await _mediator.Send(new GetStoreItemsQuery()
                        {
                            PageNo = -1
                        })).Data.Result;

                        // Blank rows are not skipped. Every row must carry a store name (column
                        // 0), a quantity (column 1) and a unit name (column 2), checked in that
                        // order.
                        for (int i = 0; i < dataTable.Rows.Count; i++)
                        {
                            var productInOut = new ProductFirstInventoryModel();
                            if (dataTable.Rows[i][0].IsEmpty())
                                return RaiseApplicationError(new ErrorApiModel()
                                {
                                    Message = string.Format(_translate.StoreNotEnteredRow, i + 1)
                                });
                            if (dataTable.Rows[i][1].IsEmpty())
                                return RaiseApplicationError(new ErrorApiModel()
                                {
                                    Message = string.Format(_translate.QtyNotEnteredRow, i + 1)
                                });
                            if (dataTable.Rows[i][2].IsEmpty())
                                return RaiseApplicationError(new ErrorApiModel()
                                {
                                    Message = string.Format(_translate.UnitNotEnteredRow, i + 1)
                                });
                            // Store and unit names must match the stored names exactly as text.
                            var storeViewModel = stores.FirstOrDefault(s => s.Name == dataTable.Rows[i][0].ToStringEmpty());
                            if (storeViewModel is null)
                                return RaiseApplicationError(new ErrorApiModel()
                                {
                                    Message = string.Format(_translate.StoreNotValidRow, i)
                                });

                            var unitViewModel = units.FirstOrDefault(u => u.Name == dataTable.Rows[i][2].ToStringEmpty());
                            if (unitViewModel is null)
                                return RaiseApplicationError(new ErrorApiModel()
                                {
                                    Message = string.Format(_translate.Format_Row_UnitNameNotValid,
                                        i)
                                });
                            // Codes come from the matched store and unit, while the names keep the
                            // cell text.
                            productInOut.UnitCode = unitViewModel.Code;
                            productInOut.StoreCode = storeViewModel.Code;
                            productInOut.StoreName = dataTable.Rows[i][0].ToStringEmpty();
                            productInOut.UnitName = dataTable.Rows[i][2].ToStringEmpty();
                            productInOut.Amount = dataTable.Rows[i][1].ToDecimal();
                            // Price (column 3) and summary (column 4) are optional.
                            productInOut.Price = dataTable.Rows[i][3].ToDecimal();
                            productInOut.Summery = dataTable.Rows[i][4].ToStringEmpty();

                            productFirstInventoryModelList.Add(productInOut);
                        }

                        return new JsonResultModel() { status = 200, result = JsonSerializer.Serialize(productFirstInventoryModelList) };
                    }

                // Opening balances per subsidiary account, each resolved against the account list.
                case "CustomerFirstInventory":
                    {

                        var customerInitialBalanceArticleList = new List<CustomerInitialBalanceArticle>();

                        // Subsidiary accounts are loaded with PageNo -1 and matched on their code.
                        var subsidiaryAccountItems = (await _mediator.Send(new GetSubsidiaryAccountItemsQuery()
                        {
                            PageNo = -1
                        })).Data.Result;
                        for (int i = 0; i < dataTable.Rows.Count; i++)
                        {
                            // A row with no code in column 0 is skipped.
                            if (dataTable.Rows[i][0].IsEmpty())
                                continue;
                            // Codes are compared as strings, so the cell text must equal
                            // Code.ToString() exactly. For example, cell text "1101" matches code
                            // 1101.
                            var restItem = subsidiaryAccountItems.FirstOrDefault(r =>
                                r.Code.ToString() == dataTable.Rows[i][0].ToString());

                            if (restItem is null)
                                return RaiseApplicationError(new ErrorApiModel()
                                {
                                    Message = string.Format(_translate.Format_Row_MoinCode_Invalid, i + 1)
                                });

                            // The account name comes from the matched item. Column 1 is not read,
                            // and debit and credit come from columns 2 and 3.
                            var customerInitialBalanceArticle = new CustomerInitialBalanceArticle()
                            {
                                MoainCode = dataTable.Rows[i][0].ToLong(),
                                MoainName = restItem.Name,
                                Debit = dataTable.Rows[i][2].ToDecimal(),
                                Credit = dataTable.Rows[i][3].ToDecimal(),
                            };

                            customerInitialBalanceArticleList.Add(customerInitialBalanceArticle);
                        }

                        return new JsonResultModel() { status = 200, result = JsonSerializer.Serialize(customerInitialBalanceArticleList) };
                    }

                // Stock-count tag rows with up to two counts per tag.
                case "TagCount":
                    {
                        var tags = new List<TagModel>();

                        for (int i = 0; i < dataTable.Rows.Count; i++)
                        {
                            // A row is skipped only when every cell in it is empty.
                            bool nullRow = true;
                            for (int k = 0; k < dataTable.Rows[i].ItemArray.Length; k++)
                            {
                                if (dataTable.Rows[i][k].IsNotEmpty())
                                    nullRow = false;
                            }
                            if (nullRow)
                                continue;
                            var tagModel = new TagModel();

                            // A non-blank row must carry a tag id in column 4.
                            if (dataTable.Rows[i][4].IsEmpty())
                                return RaiseApplicationError(new ErrorApiModel()
                                {
                                    Message = string.Format(_translate.Format_Row_TagIdNotEntered, i + 1)
                                });

                            // Product Id, name and unit name are copied as text. They are not
                            // matched against products or units.
                            tagModel.ProductId = dataTable.Rows[i][1].ToStringEmpty();

                            tagModel.ProductName = dataTable.Rows[i][2].ToStringEmpty();

                            tagModel.UnitName = dataTable.Rows[i][3].ToStringEmpty();

                            tagModel.TagId = dataTable.Rows[i][4].ToLong();

                            // Empty counting cells become null, which keeps "not counted" distinct
                            // from a count of zero.
                            tagModel.FirstCounting = dataTable.Rows[i][5].IsNotEmpty()
                                ? dataTable.Rows[i][5].ToDecimal()
                                : null;

                            tagModel.SecondCounting = dataTable.Rows[i][6].IsNotEmpty()
                                ? dataTable.Rows[i][6].ToDecimal()
                                : null;

                            tags.Add(tagModel);

                        }

                        return new JsonResultModel()
                        {
                            status = 200,
                            result = JsonSerializer.Serialize(tags)
                        };

                    }

                // Dictionary entries for one language, stored directly.
                case "Translate":
                    {
                        // parameter[1] names the language the saved entries belong to.
                        var language = parameter[1];

                        var dictionaryDtos = new List<DictionaryDto>();

                        for (int i = 0; i < dataTable.Rows.Count; i++)
                        {
                            // A row needs all of columns 0, 1 and 2. Column 0 is only checked for
                            // presence, column 1 is the text and column 2 the token code.
                            if (dataTable.Rows[i][0].IsEmpty() || dataTable.Rows[i][1].IsEmpty() ||
                                dataTable.Rows[i][2].IsEmpty())
                                continue;
                            dictionaryDtos.Add(new DictionaryDto()
                            {
                                Value = dataTable.Rows[i][1].ToString(),
                                TokenCode = dataTable.Rows[i][2].ToLong(),
                            });
                        }

                        // All collected entries are sent in a single command, and its response is
                        // not inspected.
                        await _mediator.Send(new CreateDictionaryCommand
                        {
                            DictionaryItems = dictionaryDtos,
                            Language = language
                        });
                        // Returns "1" as the result once the command has been sent.
                        return new JsonResultModel { status = 200, result = "1" };
                    }
            }

            // Reached after a successful product import or when no case matched. It carries no
            // result payload.
            return new JsonResultModel
            {
                status = 200
            };
        }
    }
}
