/*
 * Saves sales documents to SQL Server. One method creates a document header with a stored
 * procedure and then adds its lines; the other rewrites an existing header and reconciles its
 * lines. Both run every statement through RepositoryServices on a SqlConnection the caller
 * supplies, so the caller decides how long the connection lives. Both derive each line the same
 * way: the quantity is signed by the document type's StateInOut, serial number and expiry date are
 * kept only when the product's StateSerial allows them, and currency code and rate are normalized.
 * No exception leaves either method; each one is reported through a ResultModel whose Result is
 * false.
 */
using Microsoft.Data.SqlClient;
using Microsoft.JSInterop.Infrastructure;
using Utils;
using RENNOTIA.Valtelix.Application.Enums.Account;
using RENNOTIA.Valtelix.Application.Enums.Article;
using RENNOTIA.Valtelix.Application.Enums.Banking;
using RENNOTIA.Valtelix.Application.Enums.Other;
using RENNOTIA.Valtelix.Application.Enums.Payroll;
using RENNOTIA.Valtelix.UI.Models;
using RENNOTIA.Valtelix.Application.Enums.WareHouse;
using RENNOTIA.Valtelix.Application.Enums.OrderErfa;
using RENNOTIA.Valtelix.Application.Enums.Production;

namespace RENNOTIA.Valtelix.UI.Dal
{
    public class SaleServices :BaseService
    {

        /// <summary>
        /// Inserts the header first because every line needs the document code it returns. That
        /// code is written back into AnSanad.Code, and both the line inserts and the
        /// RegistrationSystem update use it.
        /// </summary>
        public async Task<ResultModel> GetInsertSqlFactorAsync(SqlConnection connection, AnDocument AnSanad)
        {
            ResultModel returnValue = new ResultModel();

            // Read once, so every line of this document uses the same base currency for its code
            // and rate decisions.
            long baseCurrencyCode = LoginInfo.BaseCurrencyCode;
            string sqlCommand = "";
            try
            {

                // @FNo is an output argument: it is seeded with -1 for a new document (Code <= 0),
                // or with the existing code otherwise, and it carries back the code the procedure
                // assigned. Arguments must stay in the procedure's positional order. Some values
                // are inlined into the text and others are bound from sqlParam by name.
                sqlCommand = $@" 
                                 DECLARE @FNo bigint, @CodeRiz bigint, @RegDateM smalldatetime 
                                 SET @FNo = {(AnSanad.Code <= 0 ? -1 : AnSanad.Code)}
                                 SET @RegDateM = GETDATE() 
                                 EXEC Sp_An_InsertSanad_New 
                                 @FNo Out,
                                 {(AnSanad.Customer.Code.NullIf("null"))},
                                 @Date,
                                 {(AnSanad.Id.NullIf("null"))},
                                 null,
                                 {(!AnSanad.SaveTedadi).ToInt(-1)},
                                 {(AnSanad.SanadType.Code.NullIf("null"))},
                                 {(AnSanad.Vaseteh.Code.NullIf("null"))},
                                 0,
                                 @Summery,
                                 NULL,
                                 0,
                                 @UserName,
                                 {(AnSanad.InsertTime.NullIf("null"))},
                                 @UserCode,
                                 {(AnSanad.SaveTedadi ? _translate.RegisterNumeral : _translate.RegisterWithSettlement).NullIf("null")},
                                 NULL,
                                 @AddressTahvilKala,
                                 @RegDateM,
                                 @UserCode,
                                 @Salmali,
                                 {(AnSanad.AnbarMoghabel.Code.NullIf("null"))},
                                 @CustomerDesc,
                                 {(LoginInfo.BranchCode > 0 ? AnSanad.Branch.Code.ToString() : "NULL")},
                                 {(AnSanad.Customer2.Code.NullIf("null"))},
                                 {(AnSanad.SlCenter.Code.NullIf("null"))},
                                 {(AnSanad.Possytem.Code.NullIf("null"))},
                                 {(AnSanad.SettlementTypeCode.NullIf("null"))},
                                 @EtcTel,
                                 {(AnSanad.WebUserCode.NullIf("null"))},
                                 {(AnSanad.SaleSystemCode.ToLong(-1))},
                                 @IrTaxId,
                                 {(AnSanad.CodeAtf.ToLong(-1) > 0 ? AnSanad.CodeAtf.ToLong(-1) : "NULL")},
                                 NULL,
                                 NULL,
                                 NULL,
                                 @RoundAmount,
                                 @RoundAmountBase";

                // Returns the assigned code as a single scalar so that RunGetSqlResultAsync can
                // read it.
                sqlCommand += "  SELECT Code = @Fno  ";

                // Dictionary.Add throws on a duplicate key, so GetDictionary must not already hold
                // UserName or UserCode. If it does, the exception is caught below and reported as
                // a failed insert.
                Dictionary<string, object> sqlParam = AnSanad.GetDictionary();
                sqlParam.Add("UserName", LoginInfo.UserName);
                sqlParam.Add("UserCode", LoginInfo.UserCode);
                // The indexer is used here rather than Add, so these entries replace whatever
                // GetDictionary produced. Empty text becomes null, so the column receives NULL
                // rather than an empty string.
                sqlParam["AddressTahvilKala"] = AnSanad.AddressTahvilKala.IsEmpty() ? null : AnSanad.AddressTahvilKala;
                sqlParam["EtcTel"] = AnSanad.EtcTel.IsEmpty() ? null : AnSanad.EtcTel;

                // If the result does not convert, ToLong(-1) yields -1. That value is checked only
                // after the try block, when it is turned into an insert error.
                AnSanad.Code = (await RepositoryServices.RunGetSqlResultAsync(connection, sqlCommand, sqlParam)).ToLong(-1);

                for (int i = 0; i <= (AnSanad.Details.Count) - 1; i++)
                {
                    SaleDocumentArtiklDto item = AnSanad.Details[i];
                    // StateSerial is a comma-separated list of flags that are matched exactly. For
                    // example, "1,3" keeps both serial and expiry, "2" keeps only the serial, and
                    // an empty value clears both.
                    List<string> serialStateList = item.Product.StateSerial.ToStringEmpty().Split(",").ToList();
                    // The expiry is cleared to an empty string here. The IsEmpty check in the
                    // parameter object then turns it into a database NULL.
                    item.ExpireDate = serialStateList.Contains("3") ? item.ExpireDate : "";
                    item.ProductSerialNumber = (serialStateList.Contains("1") || serialStateList.Contains("2")) ? item.ProductSerialNumber : null;
                    // Blank tracking values, even whitespace-only ones after Trim, are sent as
                    // NULL. Qty takes the document direction: StateInOut -1 with item.Qty 5 gives
                    // -5. UnitRate is main-unit quantity per entered unit, so 24 main units over 2
                    // entered gives 12.
                    var sqlParamArticle = new
                    {
                        Summary = (item.Summery.IsEmpty()) ? null : item.Summery,
                        TrackingDate = (item.TrackingDate?.Trim() ?? "").IsEmpty() ? null : item.TrackingDate,
                        TrackingCode = (item.TrackingCode?.Trim() ?? "").IsEmpty() ? null : item.TrackingCode,
                        ProductSerialNumber = (item.ProductSerialNumber.IsEmpty()) ? null : item.ProductSerialNumber,
                        ExpireDate = (item.ExpireDate.IsEmpty()) ? null : item.ExpireDate,
                        Qty = (decimal)AnSanad.SanadType.StateInOut * item.Qty,
                        UnitRate = (item.QtyInMainUnit / item.Qty)
                    };
                    // Value in the line's own currency times its rate, for example SumPrice 100 at
                    // CurrenctRate 2 gives 200.
                    var calculatedPrice = item.SumPrice * item.CurrenctRate;
                    bool saleMablagh = false;
                    // These five parent document types are sales-priced. For them the
                    // finished-price argument below is always 0.
                    if (AnSanad.SanadType.ParentCode == (long)DocumentTypeParent.SalesInvoice
                        || AnSanad.SanadType.ParentCode == (long)DocumentTypeParent.SalesReturn
                        || AnSanad.SanadType.ParentCode == (long)DocumentTypeParent.Exchange
                        || AnSanad.SanadType.ParentCode == (long)DocumentTypeParent.SubstituteOutput
                        || AnSanad.SanadType.ParentCode == (long)DocumentTypeParent.SaleWithoutPrice)
                        saleMablagh = true;

                    // The finished-price argument receives calculatedPrice only when StateInOut is
                    // 1 and the type is not sales-priced; otherwise it receives 0. A currency code
                    // of 0 or less falls back to the base currency. The rate is 1 for the base
                    // currency or a non-positive rate, so a foreign line at 3.5 sends 3.5.
                    sqlCommand = $@" 
                                     Exec Sp_An_InsertRizSanad {AnSanad.Code}
                                    ,{AnSanad.Anbar.Code}
                                    ,{item.Product.Code}
                                    ,{item.Unit.Code}
                                    ,@Qty
                                    ,@UnitRate
                                    ,{item.SumPrice}
                                    ,NULL
                                    ,@Summary
                                    ,@TrackingCode
                                    ,@TrackingDate
                                    ,NULL
                                    ,{item.Takhfif}
                                    ,{item.Tax}
                                    ,{item.Toll}
                                    ,{((AnSanad.SanadType.StateInOut == 1 && saleMablagh.Not()) ? calculatedPrice : 0)}
                                    ,{AnSanad.Salmali}
                                    ,{(Iff(item.CodeMabnaDetail, 0, -1).NullIf("null"))}
                                    ,NULL
                                    ,@ProductSerialNumber
                                    ,{((item.Currency.Code <= 0) ? baseCurrencyCode : item.Currency.Code)}
                                    ,{((item.Currency.Code == baseCurrencyCode) ? 1 : ((item.CurrenctRate <= 0) ? 1 : item.CurrenctRate))}
                                    ,NULL
                                    ,NULL
                                    ,NULL
                                    ,NULL
                                    ,NULL
                                    ,NULL
                                    ,NULL
                                    ,NULL
                                    ,NULL
                                    ,NULL
                                    ,{(item.CodePartProperty.NullIf("null"))}
                                    ,@ExpireDate
                                    ,{(item.Weight.NullIf("null"))}
                                    ,{(item.Volume.NullIf("null"))}
                                    ,{(item.Index.NullIf("null"))}
                    ";

                    // Lines are written one statement at a time, in the order of Details.
                    await RepositoryServices.RunExecuteCommandAsync(connection, sqlCommand, sqlParamArticle);
                }

                // Only runs when the login carries a registration system; its DeviceType is stored
                // as text on the new Factor row.
                if (LoginInfo.RegistrationSystem != null)
                {
                    sqlCommand = $@" UPDATE Factor SET RegistrationSystem = @RegistrationSystem WHERE Code = @Code AND SalMali = @Year";
                    await RepositoryServices.RunExecuteCommandAsync(connection, sqlCommand, new
                    {
                        RegistrationSystem = LoginInfo.RegistrationSystem.DeviceType.ToString(),
                        Code = AnSanad.Code,
                        Year = AnSanad.Salmali,
                    });
                }


            }
            catch (Exception ex)
            {
                // Only SQL Server errors contribute a numeric code; every failure adds the generic
                // message and the exception text.
                if (ex is SqlException errType)
                {
                    returnValue.ErrorCode.Add(errType.Number);
                }
                returnValue.ErrorMessage.Add(_translate.ErrorOperation);
                returnValue.ErrorDescription.Add(ex.Message);
                returnValue.Result = false;
                return returnValue;
            }

            // Reached only when no exception occurred. It catches a header procedure that returned
            // no usable code, after the lines have already been attempted.
            if (AnSanad.Code <= 0)
            {
                returnValue.ErrorMessage.Add(_translate.ErrorInsert + " " + AnSanad.SanadType.Name);
                returnValue.Result = false;
                return returnValue;
            }
            return returnValue;
        }
        /// <summary>
        /// Rewrites the Factor header in place, then brings its RizFactor lines into line with
        /// AnSanad.Details: it deletes rows no longer listed, inserts new ones (Code &lt;= 0), and
        /// updates existing ones. AnSanad.Code and Salmali must identify an existing document.
        /// </summary>
        public async Task<ResultModel> UpdateFactorRowAsync(SqlConnection connection, AnDocument AnSanad)
        {
            ResultModel returnValue = new ResultModel();

            long baseCurrencyCode = LoginInfo.BaseCurrencyCode;
            string sqlCommand = "";
            try
            {
                // Named values bound into the header UPDATE. The same delivery address feeds both
                // AddressTahvilFactor and AddressTahvilKala.
                var sqlParam = new
                {
                    Summary = AnSanad.Summery,
                    CustomerDesc = AnSanad.CustomerDesc,
                    Date = AnSanad.Date,
                    EtcTel = AnSanad.EtcTel,
                    AddressTahvilFactor = AnSanad.AddressTahvilKala,
                    ProductDeliveryAddress = AnSanad.AddressTahvilKala,
                    InsertTime = AnSanad.InsertTime,
                    SaveCase = AnSanad.SaveTedadi ? _translate.RegisterNumeral : _translate.RegisterWithSettlement,
                    UserName = LoginInfo.UserName,
                };
                // Captured once, so EditTime, Date_Edit and date_editm all describe the same
                // instant.
                DateTime editDate = DateTime.Now;
                // Several fields are reset on every edit rather than kept: MablagBazarYab, Takhfif
                // and IsEbtal become 0, and KarPardaz becomes null. The branch is written only
                // when the login has a branch code above 0; otherwise it is set to NULL.
                sqlCommand = $@"UPDATE Factor 
   SET Code_Tarafh = {AnSanad.Customer.Code}
      ,DateF = dbo.FarsiDate(@Date)
	   ,DateM = @Date
      ,CodeAtf = {(AnSanad.CodeAtf.ToLong(-1) > 0 ? AnSanad.CodeAtf.ToLong(-1) : "NULL")}
	   ,CodeUser = {(AnSanad.Id.NullIf("null"))}
	   ,ID = {(AnSanad.Id.NullIf("null"))}
      ,StateSanad = {AnSanad.SaveTedadi.Not().ToInt(-1)}
      ,State = {AnSanad.SanadType.Code}
      ,Tozihat = @Summary
      ,BazarYab = {(AnSanad.Vaseteh.Code.NullIf("null"))}
      ,MablagBazarYab = 0
      ,KarPardaz = null
      ,Takhfif = 0
      ,AddressTahvilFactor= @AddressTahvilFactor
      ,CodeUserUpdate = {LoginInfo.UserCode}
      ,SaveCase = @SaveCase
      ,AddressTahvilKala = @ProductDeliveryAddress
      ,InsertTime         = @InsertTime
      ,CodeAnbarMoghabel  = {(AnSanad.AnbarMoghabel.Code.NullIf("null"))}
	   ,CustomerDesc       = @CustomerDesc
	   ,IsEbtal            = 0
	   ,CodeOwnerShobeh    = {(LoginInfo.BranchCode > 0 ? AnSanad.Branch.Code.ToString() : "NULL")}
	   ,Code_Tarafh2 = {(AnSanad.Customer2.Code.NullIf("null"))}
	   ,Code_SL_Centers = {(AnSanad.SlCenter.Code.NullIf("null"))}
	   ,CodeNoePardakht = {(AnSanad.SettlementTypeCode.NullIf("null"))}
	   ,EtcTel = @EtcTel
	   ,WebUserCode = {(AnSanad.WebUserCode.NullIf("null"))}
      ,EditTime = '{editDate.GetFullTime()}'
      ,Date_Edit = '{editDate.GetSystemDate()}'
      ,date_editm = {editDate.GetSystemDateToSql()}
      ,RoundAmount = {AnSanad.RoundAmount.NullIf("null")}
      ,RoundAmountBase = {AnSanad.RoundAmountBase.NullIf("null")}
 WHERE SalMali={AnSanad.Salmali} 
   AND Code = {AnSanad.Code}";

                await RepositoryServices.RunExecuteCommandAsync(connection, sqlCommand, sqlParam);
                // Deletes stored lines of this document whose codes are absent from Details. For
                // example, with details 10, 12 and 0, stored row 11 is removed. This runs before
                // the loop so that rows inserted below, whose new codes are not in this list,
                // survive.
                sqlCommand = $@"DELETE RizFactor 
 WHERE SalMali = {AnSanad.Salmali} 
   AND Factor_No = {AnSanad.Code}
   AND Code NOT IN ({AnSanad.Details.Select(x => x.Code).Join(",")})";

                await RepositoryServices.RunExecuteCommandAsync(connection, sqlCommand);

                for (int i = 0; i <= (AnSanad.Details.Count) - 1; i++)
                {
                    SaleDocumentArtiklDto item = AnSanad.Details[i];
                    // Same StateSerial filtering as the insert path, applied before the parameters
                    // are built.
                    List<string> serialStateList = item.Product.StateSerial.ToStringEmpty().Split(",").ToList();
                    item.ExpireDate = serialStateList.Contains("3") ? item.ExpireDate : "";
                    item.ProductSerialNumber = (serialStateList.Contains("1") || serialStateList.Contains("2")) ? item.ProductSerialNumber : null;
                    // Same finished-price rule as on insert: used only for direction 1 on document
                    // types that are not sales-priced.
                    var calculatedPrice = item.SumPrice * item.CurrenctRate;
                    bool saleMablagh = false;
                    if (AnSanad.SanadType.ParentCode == (long)DocumentTypeParent.SalesInvoice
                        || AnSanad.SanadType.ParentCode == (long)DocumentTypeParent.SalesReturn
                        || AnSanad.SanadType.ParentCode == (long)DocumentTypeParent.Exchange
                        || AnSanad.SanadType.ParentCode == (long)DocumentTypeParent.SubstituteOutput
                        || AnSanad.SanadType.ParentCode == (long)DocumentTypeParent.SaleWithoutPrice)
                        saleMablagh = true;
                    // A line with Code <= 0 is new and goes through the insert procedure with the
                    // header code. Here quantity and unit rate are inlined rather than bound, but
                    // they are the same signed values as on insert.
                    if (item.Code <= 0)
                        sqlCommand = $@" 
                        Exec Sp_An_InsertRizSanad 
                             {AnSanad.Code}
                            ,{AnSanad.Anbar.Code}
                            ,{item.Product.Code}
                            ,{item.Unit.Code}
                            ,{(decimal)AnSanad.SanadType.StateInOut * item.Qty}
                            ,{(item.QtyInMainUnit / item.Qty)}
                            ,{item.SumPrice}
                            ,NULL
                            ,@Summary
                            ,@TrackingCode
                            ,@TrackingDate
                            ,NULL
                            ,{item.Takhfif}
                            ,{item.Tax}
                            ,{item.Toll}
                            ,{((AnSanad.SanadType.StateInOut == 1 && saleMablagh.Not()) ? calculatedPrice : 0)}
                            ,{AnSanad.Salmali}
                            ,{(Iff(item.CodeMabnaDetail, 0, -1).NullIf("null"))}
                            ,NULL
                            ,@ProductSerialNumber
                            ,{((item.Currency.Code <= 0) ? baseCurrencyCode : item.Currency.Code)}
                            ,{((item.Currency.Code == baseCurrencyCode) ? 1 : ((item.CurrenctRate <= 0) ? 1 : item.CurrenctRate))}
                            ,NULL
                            ,NULL
                            ,NULL
                            ,NULL
                            ,NULL
                            ,NULL
                            ,NULL
                            ,NULL
                            ,NULL
                            ,NULL
                            ,{(item.CodePartProperty.NullIf("null"))}
                            ,@ExpireDate
                            ,{(item.Weight.NullIf("null"))}
                            ,{(item.Volume.NullIf("null"))}
                            ,{(item.Index.NullIf("null"))}
                    ";
                    else
                        sqlCommand = $@"UPDATE RizFactor 
   SET Qty = {(decimal)AnSanad.SanadType.StateInOut * item.Qty}
      ,UnitRate = {(item.QtyInMainUnit / item.Qty)}
      ,Code_Anbar = {AnSanad.Anbar.Code}
      ,Code_kala = {item.Product.Code}
      ,Code_Unit = {item.Unit.Code}
      ,SumMablagh = {item.SumPrice}
      ,Tozihat = @Summary
      ,Active_No = @TrackingCode
      ,Active_Date = @TrackingDate
      ,Takhfif_Riz = {item.Takhfif}
      ,MablaghMaliyat = {item.Tax}
      ,MablaghAvarez = {item.Toll}
      ,GeymatTamamShodeh = {((AnSanad.SanadType.StateInOut == 1 && saleMablagh.Not()) ? calculatedPrice : 0)}
      ,CodeArz = {((item.Currency.Code <= 0) ? baseCurrencyCode : item.Currency.Code)}
      ,Zarib_Arz = {((item.Currency.Code == baseCurrencyCode) ? 1 : ((item.CurrenctRate <= 0) ? 1 : item.CurrenctRate))}
      ,SerialNo = @ProductSerialNumber
      ,CodePartProperty = {(item.CodePartProperty.NullIf("null"))}
      ,ExpireDate = @ExpireDate
      ,Weight = {(item.Weight.NullIf("null"))}
      ,Volume = {(item.Volume.NullIf("null"))}
      ,Radif = {(item.Index.NullIf("null"))}
 WHERE Code = {item.Code}
   AND Salmali = {AnSanad.Salmali} 
   AND Factor_No = {AnSanad.Code}

declare @QtyMandehMabna decimal(19,4)
Set @QtyMandehMabna=(Select Sum(Abs(Qty)) from RizFactor Where CodeRizMabna= {item.CodeMabnaDetail})
Update RizFactor Set QtyReMain=Abs(Qty)-IsNull(@QtyMandehMabna,0) Where Code={item.CodeMabnaDetail}                      ";

                    // In the update branch, RizFactor columns map to the same values as the
                    // procedure arguments, and the row is matched by its own code, year and
                    // document. The same statement then recomputes QtyReMain on the base row named
                    // by CodeMabnaDetail as Abs(Qty) minus the absolute quantities of rows
                    // referencing it. For example, a base quantity of 10 with referencing rows of
                    // -3 and -4 leaves 3.
                    var sqlParamItem = new
                    {
                        TrackingDate = (item.TrackingDate?.Trim() ?? "").IsEmpty() ? null : item.TrackingDate,
                        TrackingCode = (item.TrackingCode?.Trim() ?? "").IsEmpty() ? null : item.TrackingCode,
                        ProductSerialNumber = (item.ProductSerialNumber?.Trim() ?? "").IsEmpty() ? null : item.ProductSerialNumber,
                        Summary = item.Summery,
                        ExpireDate = (item.ExpireDate.IsEmpty()) ? null : item.ExpireDate,
                    };
                    // One round trip per line, carrying either the insert or the update text
                    // chosen above.
                    await RepositoryServices.RunExecuteCommandAsync(connection, sqlCommand, sqlParamItem);
                }


            }
            catch (Exception ex)
            {
                // Errors are reported the same way as in the insert method, and nothing already
                // executed on the connection is undone here.
                if (ex is SqlException errType)
                {
                    returnValue.ErrorCode.Add(errType.Number);
                }
                returnValue.ErrorMessage.Add(_translate.ErrorOperation);
                returnValue.ErrorDescription.Add(ex.Message);
                returnValue.Result = false;
                return returnValue;
            }
            return returnValue;
        }
    }
}
