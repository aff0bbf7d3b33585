/*
 * Validates a sales or inventory document row by row before it is saved, then checks that it
 * leaves no warehouse stock negative. CheckAnrowDocumentAsync loads the product and secondary-unit
 * tables and fills in each row's product fields, main-unit quantity and conversion factor. For
 * most checks it stops at the first row error. Only when no row error was recorded does it call
 * CheckAnMojodiDocumentAsync, which uses the ZaribTabdil values set here to turn each row into a
 * signed stock movement. Failures are returned as translated messages in ResultModel.ErrorMessage,
 * with Result set to false.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Utils;
using RENNOTIA.Valtelix.UI.Utils;
using RENNOTIA.Valtelix.UI.Models;
using System;
using Microsoft.Data.SqlClient;

namespace RENNOTIA.Valtelix.UI.Dal
{
    public partial class SaleServices : BaseService
    {
        /// <summary>
        /// Changes AnSanad while checking it: each row's QtyInMainUnit, ZaribTabdil and product
        /// Code, Name, StateSerial and IsServices are overwritten. A null IsAllowZeroPrice counts
        /// as false.
        /// </summary>
        public async Task<ResultModel> CheckAnrowDocumentAsync(SqlConnection connection, AnDocument AnSanad, bool? IsAllowZeroPrice)
        {
            ResultModel returnValue = new ResultModel();
            // The whole product table is read once and searched in memory for each row; missing
            // StateSerial, IsServices, CanSale and CanReturn values default to "0", 0, 1 and 1.
            var sqlProduct = @" 
                SELECT Code
                      ,Name
                      ,StateSerial = ISNULL(State_SerialKala,'0')
                      ,Id = Shenaseh
                      ,UnitCode = Unit
                      ,IsServices = ISNULL(IsServices,0) 
                      ,CanSale = ISNULL(CanSale,1)
                      ,CanReturn = ISNULL(CanReturn,1)
                  FROM Kala
            ";
            List<ProductParamModel> productList = await RepositoryServices.RunGetTempDataSetAsync<ProductParamModel>(connection, sqlProduct);
            var sqlProductUnit = @" 
                SELECT CodeKala
                      ,CodeUnit
                      ,ZaribTabdil 
                      ,CanChangeZarib
                      ,Zarib_User
                  FROM AN_SecondaryKalaUnits
            ";
            List<ProductUnitModel> productUnitList = await RepositoryServices.RunGetTempDataSetAsync<ProductUnitModel>(connection, sqlProductUnit);
            // Most failing checks add one message and break, so later rows go unchecked; the
            // base-quantity check adds its message and carries on.
            for (int i = 0; i <= AnSanad.Details.Count - 1; i++)
            {
                var product = productList.FirstOrDefault(x => x.Code == AnSanad.Details[i].Product.Code);
                ProductUnitModel productUnit = productUnitList.FirstOrDefault(x => x.CodeKala == AnSanad.Details[i].Product.Code && x.CodeUnit == AnSanad.Details[i].Unit.Code);

                // Qty is copied when the row uses the product's main unit, or multiplied by
                // Zarib_User for a secondary unit with a fixed factor, so 3 units with Zarib_User
                // 12 give 36. Otherwise the incoming QtyInMainUnit is kept.
                if (AnSanad.Details[i].Unit.Code == product?.UnitCode)
                    AnSanad.Details[i].QtyInMainUnit = AnSanad.Details[i].Qty;
                else if (productUnit != null && productUnit.CanChangeZarib.Not())
                    AnSanad.Details[i].QtyInMainUnit = productUnit.Zarib_User * AnSanad.Details[i].Qty;

                // A code not found in Kala becomes 0, which the first check rejects, so product is
                // non-null wherever it is used later in this iteration.
                AnSanad.Details[i].Product.Code = product?.Code ?? 0;
                AnSanad.Details[i].Product.Name = product?.Name ?? "";
                AnSanad.Details[i].Product.StateSerial = product?.StateSerial ?? "0";
                AnSanad.Details[i].Product.IsServices = product?.IsServices ?? false;

                // StateSerial holds comma-separated flags; the checks at the end of the loop look
                // for "1" to "5" in this list.
                var stateList = AnSanad.Details[i].Product.StateSerial.ToStringEmpty().Split(",").ToList();
                if (AnSanad.Details[i].Product.Code <= 0)
                {
                    returnValue.ErrorMessage.Add(string.Format(_translate.Format_Row_ProductIdNotEnteredCorrectlyOrProductDeleteByAnotherUser, (i + 1)));
                    break;
                }
                else if (product.CanSale.Not() && (!(AnSanad.SanadType.ParentCode != EnumManager.DocumentTypeParentCode.Sale.ToInt() && AnSanad.SanadType.ParentCode != EnumManager.DocumentTypeParentCode.Purchase.ToInt()) || AnSanad.SanadType.ParentCode == EnumManager.DocumentTypeParentCode.PreInvoice.ToInt()))
                {
                    // Reached when CanSale is false and the parent type is Sale, Purchase or
                    // PreInvoice; the double negation in the condition reduces to that.
                    returnValue.ErrorMessage.Add(string.Format(_translate.Format_Row_ProductCantSale, i + 1));
                    break;
                }
                else if (product.CanReturn.Not() && AnSanad.SanadType.ParentCode == EnumManager.DocumentTypeParentCode.ReturnSale.ToInt())
                {
                    returnValue.ErrorMessage.Add(string.Format(_translate.Format_Row_ProductCantReturn, i + 1));
                    break;
                }
                else if (AnSanad.Details[i].Unit.Code <= 0)
                {
                    returnValue.ErrorMessage.Add(string.Format(_translate.Format_Row_ProductUnitNotEnteredCorrectly, i + 1));
                    break;
                }
                else if (productUnit?.CodeUnit > 0)
                {
                    // A secondary-unit entry with a positive CodeUnit supplies the conversion
                    // factor, otherwise it is 1; CheckAnMojodiDocumentAsync multiplies row
                    // quantities by this value.
                    AnSanad.Details[i].ZaribTabdil = productUnit.ZaribTabdil;
                }
                else
                    AnSanad.Details[i].ZaribTabdil = 1;

                if (AnSanad.Details[i].Unit.Code != product.UnitCode && productUnit == null)
                {
                    // A unit is accepted only if it is the product's main unit or is listed in
                    // AN_SecondaryKalaUnits for this product.
                    returnValue.ErrorMessage.Add(string.Format(_translate.Format_Row_ProductUnitNotValid, (i + 1)));
                    break;
                }
                else if (AnSanad.Anbar.Code <= 0)
                {
                    // The warehouse belongs to the whole document, so this fails on the first row
                    // that gets this far.
                    returnValue.ErrorMessage.Add(string.Format(_translate.Format_Row_WarehouseCodeInvalid, (i + 1)));
                    break;
                }
                else if (AnSanad.Details[i].Qty <= 0)
                {
                    returnValue.ErrorMessage.Add(string.Format(_translate.Format_Row_ValueNotEnteredCorrectly, (i + 1)));
                    break;
                }
                else if (AnSanad.SaveTedadi.Not())
                {
                    // Price checks are skipped when SaveTedadi is true. A zero SumPrice passes
                    // when IsAllowZeroPrice is true, but it must still be at least Takhfif.
                    if (AnSanad.Details[i].SumPrice <= 0 && IsAllowZeroPrice.ToBool(false).Not())
                    {
                        returnValue.ErrorMessage.Add(string.Format(_translate.Format_Row_PriceNotEnteredCorrectly, (i + 1)));
                        break;
                    }
                    if (AnSanad.Details[i].SumPrice < AnSanad.Details[i].Takhfif)
                    {
                        returnValue.ErrorMessage.Add(string.Format(_translate.Format_Row_DiscountIsMoreThenProductPrice, (i + 1)));
                        break;
                    }
                }

                // A row linked to a base row through CodeMabnaDetail must not predate it and must
                // not exceed its remaining quantity.
                if (AnSanad.Details[i].CodeMabnaDetail > 0)
                {
                    string sqlCommand = "";
                    // Cancel documents read the base row's date and time through RizFactor joined
                    // to its Factor header; all other types use v_RizFactorLight.
                    if (AnSanad.SanadType.ParentCode == EnumManager.DocumentTypeParentCode.Cancel.ToInt())
                        sqlCommand = $"SELECT Fc.DateM\r\n      ,Fc.InsertTime\r\n  FROM RizFactor Rz\r\n INNER JOIN Factor Fc ON Fc.Code = Rz.Factor_No \r\n                     AND Fc.SalMali=Rz.SalMali\r\n WHERE Rz.Code = {AnSanad.Details[i].CodeMabnaDetail}";
                    else
                        sqlCommand = $" SELECT DateM,InsertTime FROM v_RizFactorLight WITH(NOLOCK) WHERE Code = {AnSanad.Details[i].CodeMabnaDetail}";

                    List<object> dataSet = await RepositoryServices.RunGetTempDataSetAsync(connection, sqlCommand);
                    if (dataSet.Count == 1)
                    {
                        DateTime? datem = dataSet.GetFieldValue("DateM", 0).ToDateTime()?.Date;
                        // InsertTime is expected as "HH:mm:ss". Fewer than three parts would throw
                        // here and in a non-blank document time below. A blank document time counts as midnight.
                        var time = dataSet.GetFieldValue("InsertTime", 0).ToString().Split(":");
                        // DateM's day plus "14:30:05" adds 14 hours, 30 minutes and 5 seconds; a
                        // null DateM leaves the result null, so the comparison below is false and
                        // no error is added.
                        DateTime? baseDocumentDate = datem?.AddHours(time[0].ToLong()).AddMinutes(time[1].ToLong()).AddSeconds(time[2].ToLong());
                        DateTime sanadDate = AnSanad.InsertTime.IsNotEmpty() ? AnSanad.Date.AddHours(AnSanad.InsertTime.Split(":")[0].ToLong()).AddMinutes(AnSanad.InsertTime.Split(":")[1].ToLong()).AddSeconds(AnSanad.InsertTime.Split(":")[2].ToLong()) : AnSanad.Date;
                        if (baseDocumentDate > sanadDate)
                        {
                            returnValue.ErrorMessage.Add(string.Format(_translate.Format_Row_BaseDocumentDateCouldNotLargerThanDocumentDate, (i + 1)));
                            break;
                        }
                    }
                    else
                    {
                        // Reached when the lookup returns no row or more than one.
                        returnValue.ErrorMessage.Add(string.Format(_translate.Format_Row_BaseDocumentExists, (i + 1)));
                        break;
                    }

                    // The remaining quantity always comes from v_RizFactorLight, also for Cancel
                    // documents, and is compared in main units.
                    sqlCommand = $"SELECT ABS(QtyMain) FROM v_RizFactorLight WHERE Code = {AnSanad.Details[i].CodeMabnaDetail}";
                    // A missing result becomes -1, which is below any non-negative QtyInMainUnit
                    // and so is reported.
                    decimal qtyMain = (await DataAccess.GetSqlResultAsync(connection, sqlCommand)).ToDecimal(-1);
                    // This error does not break: with 5 remaining and QtyInMainUnit 6 the message
                    // is added, the row still goes through the checks below, and the method
                    // returns false after the loop.
                    if (qtyMain < AnSanad.Details[i].QtyInMainUnit)
                    {
                        returnValue.ErrorMessage.Add(string.Format(_translate.GetValue("نمی توانید بیشتر از مانده مبنا به مقدار خروج کالا اضافه کنید"), i + 1));
                    }

                }
                // These checks apply only to types with IsEffectInventory, and at most one reports
                // per row, in this order. Flag "2" is also tested against ProductSerialNumber.
                if (AnSanad.Details[i].ProductSerialNumber.IsEmpty() && stateList.Contains("1") && AnSanad.SanadType.IsEffectInventory)
                {
                    returnValue.ErrorMessage.Add(string.Format(_translate.Format_Row_Product_RequiredProductSerial_RegisterImpossible, (i + 1), AnSanad.Details[i].Product.Name));
                    break;
                }
                else if (AnSanad.Details[i].ProductSerialNumber.IsEmpty() && stateList.Contains("2") && AnSanad.SanadType.IsEffectInventory)
                {
                    returnValue.ErrorMessage.Add(string.Format(_translate.Format_Row_Product_RequiredProductPart_RegisterImpossible, (i + 1), AnSanad.Details[i].Product.Name));
                    break;
                }
                else if (AnSanad.Details[i].ExpireDate.IsEmpty() && stateList.Contains("3") && AnSanad.SanadType.IsEffectInventory)
                {
                    returnValue.ErrorMessage.Add(string.Format(_translate.Format_Row_Product_RequiredProductExpireDate_RegisterImpossible, (i + 1), AnSanad.Details[i].Product.Name));
                    break;
                }
                else if (AnSanad.Details[i].TrackingDate.IsEmpty() && stateList.Contains("4") && AnSanad.SanadType.IsEffectInventory)
                {
                    returnValue.ErrorMessage.Add(string.Format(_translate.Format_Row_Product_RequiredProductTrackingDate_RegisterImpossible, (i + 1), AnSanad.Details[i].Product.Name));
                    break;
                }
                else if (AnSanad.Details[i].TrackingCode.IsEmpty() && stateList.Contains("5") && AnSanad.SanadType.IsEffectInventory)
                {
                    returnValue.ErrorMessage.Add(string.Format(_translate.Format_Row_Product_RequiredProductTrackingCode_RegisterImpossible, (i + 1), AnSanad.Details[i].Product.Name));
                    break;
                }
                else if (stateList.Contains("1") && AnSanad.Details[i].Qty != 1 && AnSanad.SanadType.IsEffectInventory)
                {
                    // A product with flag "1" must be entered one unit per row, so Qty 2 is
                    // rejected even when a serial number is present.
                    returnValue.ErrorMessage.Add(string.Format(_translate.Format_Row_Product_ValueEnteredForSerialProductMustBe1, (i + 1)));
                    break;
                }
                else if (AnSanad.Details[i].TrackingDate.IsNotEmpty() && AnSanad.Details[i].TrackingDate.Length > 10)
                {
                    // The length limit of 10 characters on TrackingDate and ExpireDate applies to
                    // every document type; the content is not parsed.
                    returnValue.ErrorMessage.Add(string.Format(_translate.Format_Row_ValueEnteredForTrackingDateNotValid, (i + 1)));
                    break;
                }
                else if (AnSanad.Details[i].ExpireDate.IsNotEmpty() && AnSanad.Details[i].ExpireDate.Length > 10)
                {
                    returnValue.ErrorMessage.Add(string.Format(_translate.Format_Row_ValueEnteredForExpireDateNotValid, (i + 1)));
                    break;
                }
            }

            // With any row error the stock check is skipped.
            if (returnValue.ErrorMessage.Count > 0)
            {
                returnValue.Result = false;
                return returnValue;
            }

            // The stock check runs only for inventory-affecting types whose StateInOut is not 1
            // and only when Possytem.Code is negative. Its result replaces returnValue, which has
            // no messages at this point.
            if (AnSanad.SanadType.IsEffectInventory && AnSanad.Details.Count > 0 && AnSanad.SanadType.StateInOut != 1 && AnSanad.Possytem.Code < 0)
                returnValue = await CheckAnMojodiDocumentAsync(connection, AnSanad);

            return returnValue;
        }
        /// <summary>
        /// Needs at least one detail row, since each row supplies one SELECT of the derived table,
        /// and expects ZaribTabdil to be set on every row. It returns a result with no messages
        /// when negative stock is allowed or no stock rows come back.
        /// </summary>
        public async Task<ResultModel> CheckAnMojodiDocumentAsync(SqlConnection connection, AnDocument AnSanad)
        {
            ResultModel returnValue = new ResultModel();
            string sqlCommand = "";
            // A missing key reads as false, so negative stock is then not allowed.
            bool AnbarAllowNegative = (await RepositoryServices.RunGetSqlResultAsync(connection, "SELECT Value_ FROM KeyValue WHERE Key_ = 'AnbarAllowNegative'")).ToBool(false);
            if (AnbarAllowNegative)
            {
                return returnValue;
            }
            string Sql1 = "";
            StringBuilder sql2 = new StringBuilder();

            // A blank InsertTime gives midnight of the document day.
            long hour = AnSanad.InsertTime.IsNotEmpty() ? AnSanad.InsertTime.Split(':')[0].ToLong() : 0;
            long minute = AnSanad.InsertTime.IsNotEmpty() ? AnSanad.InsertTime.Split(':')[1].ToLong() : 0;
            long second = AnSanad.InsertTime.IsNotEmpty() ? AnSanad.InsertTime.Split(':')[2].ToLong() : 0;

            // Sql1 sums prior stock per warehouse, product and part in the fiscal year up to @Date
            // and leaves out rows whose Factor_No is this document's Code. Rows whose date and
            // InsertTime do not form a valid datetime count as 23:59:59 of their day.
            Sql1 = $" \r\n                SELECT Code_Anbar\r\n                      ,Code_Kala,Mojudi = SUM(QtyMain)\r\n                      ,CodePartProperty \r\n                  FROM V_AN_RizSanad1 WITH(NOLOCK) \r\n                 WHERE Factor_No <> {AnSanad.Code}\r\n                   AND StateMojodi > 0 \r\n                   AND SalMali = {AnSanad.Salmali}\r\n                   AND ISNULL(IsServices,0) = 0 \r\n                   AND DATEADD(day,DATEDIFF(day, 0, DateM),(CASE WHEN ISDATE(CAST(CAST(datem AS date) AS varchar(10)) + ' ' + InsertTime) = 0 THEN '23:59:59' ELSE InsertTime END)) <= @Date \r\n                 GROUP BY Code_Anbar, Code_Kala, CodePartProperty  \r\n            ";

            sql2.Append(" SELECT Code_Anbar,Code_Kala,PartCode, SumQty = SUM(Qty) FROM (   ");

            for (int i = 0; i <= AnSanad.Details.Count - 1; i++)
            {
                // UNION ALL keeps identical rows, so duplicate lines for one product add up
                // instead of collapsing.
                if (i > 0) sql2.Append(" UNION ALL ");
                // Each detail row becomes a literal SELECT whose Qty is Qty times StateInOut times
                // ZaribTabdil. Two rows of one product with Qty 2 and 3, StateInOut -1 and factor
                // 1 group into SumQty -5.
                sql2.Append($@"  
                               SELECT Code_Kala  = {AnSanad.Details[i].Product.Code}
                                     ,Code_Anbar = {AnSanad.Anbar.Code}
                                     ,Qty = {AnSanad.Details[i].Qty * AnSanad.SanadType.StateInOut * AnSanad.Details[i].ZaribTabdil}
                                     ,PartCode = {AnSanad.Details[i].CodePartProperty}");
            }

            sql2.Append(")Tmp GROUP BY Code_Anbar, Code_Kala, PartCode ");
            // QtyReMain adds the document's movement to prior stock, counting no prior stock as 0:
            // prior 4 and SumQty -5 give -1, which is reported. Services are dropped, and a part
            // name replaces the product name where one exists.
            sqlCommand = $@" 
                                SELECT Mj.*
                                      ,QtyReMain = cast(Mj.SumQty as decimal(25,6)) + CAST(IsNull(Tmp.Mojudi,0) as decimal(25,6))
                                      ,ka.Shenaseh 
                                      ,Name = ISNULL(Pr.Name,ka.Name) 
                                      ,NameAnbar = An.Name  
                                FROM ({sql2})Mj 
                                INNER JOIN kala ka ON ka.code = Mj.Code_Kala  
                                INNER JOIN Anbar An ON An.code = Mj.Code_Anbar 
                                LEFT JOIN An_PartProperty Pr ON Pr.Codekala = ka.code AND Pr.Code = Mj.PartCode 
                                LEFT JOIN ({Sql1})Tmp On Tmp.Code_Anbar = Mj.Code_Anbar 
                                                     AND Tmp.Code_Kala = Mj.Code_Kala 
                                                     AND ISNULL(Tmp.CodePartProperty,-1) = ISNULL(Mj.PartCode,-1)
                                WHERE ISNULL(Ka.IsServices,0) = 0 ";

            List<object> dataSet = await RepositoryServices.RunGetTempDataSetAsync(connection, sqlCommand, new { Date = AnSanad.Date.Date.AddHours(hour).AddMinutes(minute).AddSeconds(second) });
            if (dataSet == null || dataSet.Count == 0)
            {
                return returnValue;
            }
            for (int i = 0; i <= dataSet.Count - 1; i++)
            {
                // A null QtyReMain converts to -1 and is reported as negative too.
                if (dataSet.GetFieldValue("QtyReMain", i).ToDecimal(-1) < 0)
                {
                    long Codekala = dataSet.GetFieldValue("Code_Kala", i).ToLong(-1);
                    long CodeAnbar = dataSet.GetFieldValue("Code_Anbar", i).ToLong(-1);

                    // The warehouse test uses the document's single warehouse, so any row of the
                    // product matches. One message is added per negative warehouse, product and
                    // part group, not per row.
                    var lism = AnSanad.Details.Where(item => item.Product.Code == Codekala && AnSanad.Anbar.Code == CodeAnbar).ToList();

                    if (lism.Count > 0)
                    {
                        returnValue.ErrorMessage.Add(string.Format(_translate.Format_Inventory_Stock_Date_NotEnoughIfYouWantNegativeInventoryActivateNegativeInventoryOption, (dataSet.GetFieldValue("Name", i)).ToString(), (dataSet.GetFieldValue("NameAnbar", i)).ToString(), AnSanad.Date.GetSystemDate()));
                    }
                }
            }
            // When no message was added, Result keeps ResultModel's default value.
            if (returnValue.ErrorMessage.Count > 0) returnValue.Result = false;
            return returnValue;
        }
    }
}
