/*
 * Validates a sales-type document before it is saved and returns a ResultModel whose ErrorMessage
 * list collects translated messages that carry row numbers. CheckAnrowDocumentAsync loads all
 * products and secondary units once. It then walks the detail rows in order, fills in product
 * data, the conversion factor and the main-unit quantity on each row, and usually stops at the
 * first rule a row breaks. Rows that point to a base document line need extra queries to check
 * that line's date and remaining quantity. If no row error is found, the document affects
 * inventory, StateInOut is not 1 and Possytem.Code is negative, CheckAnMojodiDocumentAsync
 * compares the document's net quantities with stock from other documents. Both methods use the
 * caller's open SqlConnection.
 */
using Microsoft.Data.SqlClient;
using System.Data;
using Utils;
using RENNOTIA.Valtelix.UI.Utils;
using RENNOTIA.Valtelix.UI.Models;

namespace RENNOTIA.Valtelix.UI.Dal;

/// <summary>
/// Uses _translate and ResolveItemStoreCode, which come from BaseService, to build messages and
/// pick the store for each detail row.
/// </summary>
public class SaleServices: BaseService
{
    
    /// <summary>
    /// Changes AnSanad in place: Product fields, ZaribTabdil and QtyInMainUnit on each checked row
    /// are overwritten. Callers that save the document afterwards depend on these values.
    /// </summary>
    public async Task<ResultModel> CheckAnrowDocumentAsync(SqlConnection connection, AnDocument AnSanad, bool? IsAllowZeroPrice)
    {
        var returnValue = new ResultModel();

        string sqlProduct = $@" 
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

        // Loads the whole Kala table into memory so that each row is matched with a lookup in the
        // list rather than a separate query.
        var productList = await RepositoryServices.RunGetTempDataSetAsync<ProductParamModel>(connection, sqlProduct);

        string sqlProductUnit = $@" 
                SELECT CodeKala
                      ,CodeUnit
                      ,ZaribTabdil 
                      ,CanChangeZarib
                      ,Zarib_User
                  FROM AN_SecondaryKalaUnits
            ";

        var productUnitList = await RepositoryServices.RunGetTempDataSetAsync<ProductUnitModel>(connection, sqlProductUnit);

        // Rows are checked in order, and most failures break out of the loop. So at most one
        // row-level message is normally reported, and later rows may not be filled in yet.
        for (int i = 0; i <= AnSanad.Details.Count - 1; i++)
        {
            var product = productList.FirstOrDefault(x => x.Code == AnSanad.Details[i].Product.Code);

            // Both product code and unit code must match. A row whose unit is the product's main
            // unit usually has no secondary-unit entry, so productUnit is then null.
            var productUnit = productUnitList.FirstOrDefault(x => x.CodeKala == AnSanad.Details[i].Product.Code && x.CodeUnit == AnSanad.Details[i].Unit.Code);

            // If the row is in the main unit, its quantity is copied. If it uses a secondary unit
            // with a fixed factor, Zarib_User scales it, for example Qty 3 with Zarib_User 12
            // gives 36. If the factor can be changed, QtyInMainUnit keeps whatever value it
            // already had.
            if (AnSanad.Details[i].Unit.Code == product?.UnitCode)
                AnSanad.Details[i].QtyInMainUnit = AnSanad.Details[i].Qty;
            else if (AnSanad.Details[i].Unit.Code != product?.UnitCode && productUnit != null && productUnit.CanChangeZarib.Not())
                AnSanad.Details[i].QtyInMainUnit = productUnit.Zarib_User * AnSanad.Details[i].Qty;

            // A product that is not found leaves code 0, so the check below reports the row as
            // missing or deleted rather than throwing a null reference.
            AnSanad.Details[i].Product.Code = product?.Code ?? 0;
            AnSanad.Details[i].Product.Name = product?.Name ?? "";
            AnSanad.Details[i].Product.StateSerial = product?.StateSerial ?? "0";
            AnSanad.Details[i].Product.IsServices = product?.IsServices ?? false;

            // StateSerial is a comma-separated list of tracking codes, for example "1,3". The
            // checks near the end of the loop test this list for "1" to "5".
            var stateList = AnSanad.Details[i].Product.StateSerial.ToStringEmpty().Split(",").ToList();

            if (AnSanad.Details[i].Product.Code <= 0)
            {
                returnValue.ErrorMessage.Add(string.Format(_translate.Format_Row_ProductIdNotEnteredCorrectlyOrProductDeleteByAnotherUser, (i + 1)));
                break;
            }
            else if (product.CanSale.Not() && (AnSanad.SanadType.ParentCode != EnumManager.DocumentTypeParentCode.Sale.ToInt(-1) && AnSanad.SanadType.ParentCode != EnumManager.DocumentTypeParentCode.Purchase.ToInt(-1) || AnSanad.SanadType.ParentCode == EnumManager.DocumentTypeParentCode.PreInvoice.ToInt(-1)))
            {
                returnValue.ErrorMessage.Add(string.Format(_translate.Format_Row_ProductCantSale, (i + 1)));
                break;
            }
            else if (product.CanReturn.Not() && AnSanad.SanadType.ParentCode == EnumManager.DocumentTypeParentCode.ReturnSale.ToInt(-1))
            {
                returnValue.ErrorMessage.Add(string.Format(_translate.Format_Row_ProductCantReturn, (i + 1)));
                break;
            }
            else if (AnSanad.Details[i].Unit.Code <= 0)
            {
                returnValue.ErrorMessage.Add(string.Format(_translate.Format_Row_ProductUnitNotEnteredCorrectly, (i + 1)));
                break;
            }


            // With no secondary-unit entry, the conversion factor defaults to 1.
            // CheckAnMojodiDocumentAsync later multiplies Qty by this factor.
            if (productUnit?.CodeUnit > 0)
            {
                AnSanad.Details[i].ZaribTabdil = productUnit.ZaribTabdil;
            }
            else
                AnSanad.Details[i].ZaribTabdil = (decimal)1;

            // A row in a non-main unit that has no secondary-unit definition for that product is
            // rejected.
            if (AnSanad.Details[i].Unit.Code != product.UnitCode && productUnit == null)
            {
                returnValue.ErrorMessage.Add(string.Format(_translate.Format_Row_ProductUnitNotValid, (i + 1)));
                break;
            }
            else if (ResolveItemStoreCode(AnSanad, AnSanad.Details[i]) <= 0)
            {
                returnValue.ErrorMessage.Add(string.Format(_translate.Format_Row_WarehouseCodeInvalid, i + 1));
                break;
            }
            else if (AnSanad.Details[i].Qty <= 0)
            {
                returnValue.ErrorMessage.Add(string.Format(_translate.Format_Row_ValueNotEnteredCorrectly, (i + 1)));
                break;
            }
            else if (AnSanad.SaveTedadi.Not())
            {
                if (AnSanad.Details[i].SumPrice <= 0 && ((bool?)IsAllowZeroPrice).ToBool(false).Not())
                {
                    returnValue.ErrorMessage.Add(string.Format(_translate.Format_Row_PriceNotEnteredCorrectly, (i + 1)));
                    break;
                }
                else if (AnSanad.Details[i].SumPrice < AnSanad.Details[i].Takhfif)
                {
                    returnValue.ErrorMessage.Add(string.Format(_translate.Format_Row_DiscountIsMoreThenProductPrice, (i + 1)));
                    break;
                }
            }


            // CodeMabnaDetail points to a line of a base document. Its date and remaining quantity
            // limit this row.
            if(AnSanad.Details[i].CodeMabnaDetail > 0)
            {
                string sqlCommand = "";
                // Cancel documents read the base line's date from RizFactor joined with its Factor
                // header on code and fiscal year. Other types use the v_RizFactorLight view.
                if (AnSanad.SanadType.ParentCode == EnumManager.DocumentTypeParentCode.Cancel.ToInt(-1))
                    sqlCommand = $@"SELECT Fc.DateM
      ,Fc.InsertTime
  FROM RizFactor Rz
 INNER JOIN Factor Fc ON Fc.Code = Rz.Factor_No 
                     AND Fc.SalMali=Rz.SalMali
 WHERE Rz.Code = {AnSanad.Details[i].CodeMabnaDetail}";
                else
                    sqlCommand = $" SELECT DateM,InsertTime FROM v_RizFactorLight WITH(NOLOCK) WHERE Code = {AnSanad.Details[i].CodeMabnaDetail}";

                var dataSet = await RepositoryServices.RunGetTempDataSetAsync(connection, sqlCommand);

                DateTime? date;

                // Exactly one matching base line is required. Zero or several rows count as a base
                // document that is not found.
                if (dataSet.Count == 1)
                {
                    date = DataAccess.GetFieldValue(dataSet, "DateM", 0).ToDateTime()?.Date;

                    // InsertTime must have three colon-separated parts, for example "08:30:15".
                    // Fewer parts throw an exception. A blank document time counts as midnight.
                    string[] time = DataAccess.GetFieldValue(dataSet, "InsertTime", 0).ToString().Split(":");

                    date = date?
                    .AddHours(time[0].ToLong(-1))
                    .AddMinutes(time[1].ToLong(-1))
                    .AddSeconds(time[2].ToLong(-1));

                    DateTime sanadDate = AnSanad.InsertTime.IsEmpty() ? AnSanad.Date : AnSanad.Date
                        .AddHours(AnSanad.InsertTime.Split(":")[0].ToLong(-1))
                        .AddMinutes(AnSanad.InsertTime.Split(":")[1].ToLong(-1))
                        .AddSeconds(AnSanad.InsertTime.Split(":")[2].ToLong(-1));

                    if (date > sanadDate)
                    {
                        returnValue.ErrorMessage.Add(string.Format(_translate.Format_Row_BaseDocumentDateCouldNotLargerThanDocumentDate, (i + 1)));
                        break;
                    }
                }
                else
                {
                    returnValue.ErrorMessage.Add(string.Format(_translate.Format_Row_BaseDocumentExists, (i + 1)));
                    break;
                }

                // The base line's remaining quantity is taken as an absolute value and compared
                // with this row's main-unit quantity. Unlike the checks above, a failure here adds
                // a message without leaving the loop.
                sqlCommand = $"SELECT ABS(QtyMain) FROM v_RizFactorLight WHERE Code = {AnSanad.Details[i].CodeMabnaDetail}";

                decimal qtyMain = (await DataAccess.GetSqlResultAsync(connection, sqlCommand)).ToDecimal(-1);

                if (qtyMain < AnSanad.Details[i].QtyInMainUnit)
                {
                    returnValue.ErrorMessage.Add(string.Format(_translate.GetValue("نمی توانید بیشتر از مانده مبنا به مقدار خروج کالا اضافه کنید"), i + 1));
                }
            }

            // Codes 1 to 5 in StateSerial require a serial, a part, an expiry date, a tracking
            // date and a tracking code. These are enforced only for document types that affect
            // inventory.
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
                returnValue.ErrorMessage.Add(string.Format(_translate.Format_Row_Product_ValueEnteredForSerialProductMustBe1, (i + 1)));
                break;
            }
            else if (AnSanad.Details[i].TrackingDate.IsNotEmpty() && AnSanad.Details[i].TrackingDate.Length > 10)
            {
                returnValue.ErrorMessage.Add(string.Format(_translate.Format_Row_ValueEnteredForTrackingDateNotValid, (i + 1)));
                break;
            }
            else if (AnSanad.Details[i].ExpireDate.IsNotEmpty() && AnSanad.Details[i].ExpireDate.Length > 10)
            {
                returnValue.ErrorMessage.Add(string.Format(_translate.Format_Row_ValueEnteredForExpireDateNotValid, (i + 1)));
                break;
            }
        }

        // When any row message exists, the stock check is skipped and Result is set to false.
        if (returnValue.ErrorMessage.Count > 0)
        {
            returnValue.Result = false;
            return returnValue;
        }


        // returnValue is replaced by the stock check result. It is not merged, which is fine only
        // because it has no messages at this point.
        if (AnSanad.SanadType.IsEffectInventory && AnSanad.Details.Count > 0 && AnSanad.SanadType.StateInOut != 1 && AnSanad.Possytem.Code < 0)
            returnValue = await CheckAnMojodiDocumentAsync(connection, AnSanad);

        return returnValue;
    }



    /// <summary>
    /// Can be called on its own. It returns a result with no messages when the KeyValue setting
    /// AnbarAllowNegative is true, or when the query returns no rows.
    /// </summary>
    public async Task<ResultModel> CheckAnMojodiDocumentAsync(SqlConnection connection, AnDocument AnSanad)
    {
        var returnValue = new ResultModel();

        string sqlCommand = "";

        var AnbarAllowNegative = (await RepositoryServices.RunGetSqlResultAsync(connection, "SELECT Value_ FROM KeyValue WHERE Key_ = 'AnbarAllowNegative'", null)).ToBool(false);

        if (AnbarAllowNegative)
        {
            return returnValue;
        }


        string Sql1 = "";
        var sql2 = new System.Text.StringBuilder();

        // The document's InsertTime must be "hh:mm:ss" when present. A blank time means midnight,
        // so only stock dated at or before the start of the document day is counted.
        var hour = AnSanad.InsertTime.IsNotEmpty() ? AnSanad.InsertTime.Split(':')[0].ToLong(-1) : 0;
        var minute = AnSanad.InsertTime.IsNotEmpty() ? AnSanad.InsertTime.Split(':')[1].ToLong(-1) : 0;
        var second = AnSanad.InsertTime.IsNotEmpty() ? AnSanad.InsertTime.Split(':')[2].ToLong(-1) : 0;

        // Sums the stock movements of all other documents (Factor_No differs from this code) in
        // the same fiscal year, per store, product and part, up to @Date. Services are excluded.
        // Rows whose time does not form a valid datetime are treated as 23:59:59 on their day.
        Sql1 = $@" 
                SELECT Code_Anbar
                      ,Code_Kala,Mojudi = SUM(QtyMain)
                      ,CodePartProperty 
                  FROM V_AN_RizSanad1 WITH(NOLOCK) 
                 WHERE Factor_No <> {AnSanad.Code}
                   AND StateMojodi > 0 
                   AND SalMali = {AnSanad.Salmali}
                   AND ISNULL(IsServices,0) = 0 
                   AND DATEADD(day,DATEDIFF(day, 0, DateM),(CASE WHEN ISDATE(CAST(CAST(datem AS date) AS varchar(10)) + ' ' + InsertTime) = 0 THEN '23:59:59' ELSE InsertTime END)) <= @Date 
                 GROUP BY Code_Anbar, Code_Kala, CodePartProperty  
            ";

        // Builds an inline table with one SELECT per detail row, joined by UNION ALL and grouped.
        // Rows with the same store, product and part are added together.
        sql2.Append(" SELECT Code_Anbar,Code_Kala,PartCode, SumQty = SUM(Qty) FROM (   ");

        for (int i = 0; i <= AnSanad.Details.Count - 1; i++)
        {
            if (i > 0)
                sql2.Append(" UNION ALL ");

            long detailStoreCode = ResolveItemStoreCode(AnSanad, AnSanad.Details[i]);
            sql2.Append($@"  
                               SELECT Code_Kala  = {AnSanad.Details[i].Product.Code}
                                     ,Code_Anbar = {detailStoreCode}
                                     ,Qty = {AnSanad.Details[i].Qty * AnSanad.SanadType.StateInOut * AnSanad.Details[i].ZaribTabdil}
                                     ,PartCode = {AnSanad.Details[i].CodePartProperty}");
        }

        sql2.Append(")Tmp GROUP BY Code_Anbar, Code_Kala, PartCode ");



        // The left join keeps document rows that have no earlier stock, which then count as zero.
        // Part codes are matched with NULL treated as -1, so rows without a part still pair up.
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

        // @Date is the document date with its time part removed, plus the hours, minutes and
        // seconds parsed above. It is passed as a parameter, not put into the SQL text.
        var dataSet = await RepositoryServices.RunGetTempDataSetAsync(connection, sqlCommand, new { Date = AnSanad.Date.Date.AddHours(hour).AddMinutes(minute).AddSeconds(second) });

        if (dataSet == null || dataSet.Count == 0)
        {
            return returnValue;
        }

        for (int i = 0; i <= dataSet.Count - 1; i++)
        {
            // Only rows whose stock would fall below zero produce a message. A result of exactly
            // zero is allowed.
            if (DataAccess.GetFieldValue(dataSet, "QtyReMain", i).ToDecimal(-1) < 0)
            {
                var Codekala = DataAccess.GetFieldValue(dataSet, "Code_Kala", i).ToLong(-1);
                var CodeAnbar = DataAccess.GetFieldValue(dataSet, "Code_Anbar", i).ToLong(-1);

                // Finds the document rows for the short product and store. Part code is not
                // compared, so all rows of that product in that store are listed.
                var lism = AnSanad.Details
                    .Select((item, index) => new { item, index })
                    .Where(x =>
                        x.item.Product.Code == Codekala &&
                        ResolveItemStoreCode(AnSanad, x.item) == CodeAnbar
                    )
                    .ToList();

                if (lism.Count > 0)
                {
                    // Row numbers start at 1 and are joined with the Arabic comma, for example
                    // rows 1 and 3 give "1،3".
                    var rowIndexes = string.Join("،", lism.Select(x => x.index + 1));

                    returnValue.ErrorMessage.Add(
                        string.Format(
                            _translate.GetValue("موجودی کالای {0} در انبار {1} در تاریخ {2} در ردیف(های) {3} کافی نمی باشد. در صورت تمایل به منفی شدن موجودی، در قسمت تنظیمات خرید و فروش گزینه منفی شدن موجودی انبار را فعال نمایید"),
                            DataAccess.GetFieldValue(dataSet, "Name", i).ToString(),
                            DataAccess.GetFieldValue(dataSet, "NameAnbar", i).ToString(),
                            AnSanad.Date.GetSystemDate().ToString(),
                            rowIndexes
                        )
                    );
                }


            }
        }


        // Result is set to false only when at least one shortage was found. Otherwise it keeps
        // ResultModel's default.
        if (returnValue.ErrorMessage.Count > 0)
            returnValue.Result = false;

        return returnValue;
    }

}
