/*
 * Saves a sale or purchase document to SQL Server as one header row plus detail rows, either
 * creating it or editing one that already exists. GetInsertSqlFactorAsync creates the header
 * through a stored procedure, reads back the header code, stores it on the document and then
 * inserts each detail row under that code. UpdateFactorRowAsync rewrites the header in place and
 * deletes stored detail rows missing from the incoming list, unless other rows point to them. It
 * then inserts the new rows and updates the existing ones. Both methods apply the same per-row
 * rules for serial numbers, expiry dates, signed quantities, currency and cost price, and both
 * report exceptions from their commands through a ResultModel.
 */
using Microsoft.Data.SqlClient;
using RENNOTIA.Valtelix.UI.Models;
using Utils;
using RENNOTIA.Valtelix.Application.Enums.WareHouse;

namespace RENNOTIA.Valtelix.UI.Dal
{
    /// <summary>
    /// Every command here runs on the SqlConnection the caller passes in; neither method opens or
    /// closes it.
    /// </summary>
    public class SaleServices : BaseService
    {
        /// <summary>
        /// AnSanad.Customer, SanadType, Vaseteh, AnbarMoghabel, Customer2, SlCenter and Possytem
        /// are dereferenced directly, as are each detail's Product, Unit and Currency, so all of
        /// them must be non-null. Branch is read only when LoginInfo.BranchCode is above 0.
        /// </summary>
        public async Task<ResultModel> GetInsertSqlFactorAsync(SqlConnection connection, AnDocument AnSanad)
        {
            // On success this object is returned as created; only the failure paths add messages
            // to it and set Result to false.
            var returnValue = new ResultModel();
            // Read once, so every detail row is compared against the same base currency code.
            var baseCurrencyCode = LoginInfo.BaseCurrencyCode;

            var sqlCommand = "";
            try
            {
                // @FNo starts as the existing Code, or -1 when Code is 0 or less. It is passed as
                // the OUTPUT argument of Sp_An_InsertSanad_New. The arguments are positional and
                // must follow the procedure's parameter order. @Date, @Summery, @InsertTime,
                // @AddressTahvilKala, @Salmali, @CustomerDesc, @EtcTel, @IrTaxId, @RoundAmount and
                // @RoundAmountBase are not added in this method, so they must be keys in
                // AnSanad.GetDictionary().
                sqlCommand = $@" 
                                 DECLARE @FNo bigint, @CodeRiz bigint, @RegDateM smalldatetime 
                                 SET @FNo = {(AnSanad.Code <= 0 ? -1 : AnSanad.Code)}
                                 SET @RegDateM = GETDATE() 
                                 EXEC Sp_An_InsertSanad_New 
                                 @FNo Out,
                                 {AnSanad.Customer.Code.NullIf("null")},
                                 @Date,
                                 {AnSanad.Id.NullIf("null")},
                                 null,
                                 {(!AnSanad.SaveTedadi).ToInt(-1)},
                                 {AnSanad.SanadType.Code.NullIf("null")},
                                 {AnSanad.Vaseteh.Code.NullIf("null")},
                                 0,
                                 @Summery,
                                 NULL,
                                 0,
                                 @UserName,
                                 @InsertTime,
                                 @UserCode,
                                 {(AnSanad.SaveTedadi ? _translate.RegisterNumeral : _translate.RegisterWithSettlement).NullIf("null")},
                                 NULL,
                                 @AddressTahvilKala,
                                 @RegDateM,
                                 @UserCode,
                                 @Salmali,
                                 {AnSanad.AnbarMoghabel.Code.NullIf("null")},
                                 @CustomerDesc,
                                 {(LoginInfo.BranchCode > 0 ? AnSanad.Branch.Code.ToString() : "NULL")},
                                 {AnSanad.Customer2.Code.NullIf("null")},
                                 {AnSanad.SlCenter.Code.NullIf("null")},
                                 {AnSanad.Possytem.Code.NullIf("null")},
                                 {AnSanad.SettlementTypeCode.NullIf("null")},
                                 @EtcTel,
                                 {AnSanad.WebUserCode.NullIf("null")},
                                 {AnSanad.SaleSystemCode.ToLong(-1)},
                                 @IrTaxId,
                                 {(AnSanad.CodeAtf.ToLong(-1) > 0 ? AnSanad.CodeAtf.ToLong(-1) : "NULL")},
                                 NULL,
                                 NULL,
                                 NULL,
                                 @RoundAmount,
                                 @RoundAmountBase";
                // Makes the batch end with a single value, the procedure's output code, which
                // RunGetSqlResultAsync reads back.
                sqlCommand += "  SELECT Code = @Fno  ";

                // @UserCode appears twice in the batch, but one dictionary entry covers both uses.
                var sqlParam = AnSanad.GetDictionary();
                sqlParam.Add("UserName", LoginInfo.UserName);
                sqlParam.Add("UserCode", LoginInfo.UserCode);

                // The code is written back before the detail loop because every
                // Sp_An_InsertRizSanad call embeds AnSanad.Code as its header key. ToLong(-1)
                // turns an unreadable result into -1, which the check after the try reports as a
                // failed insert.
                AnSanad.Code = (await RepositoryServices.RunGetSqlResultAsync(connection, sqlCommand, sqlParam)).ToLong(-1);

                for (int i = 0; i <= AnSanad.Details.Count - 1; i++)
                {
                    SaleDocumentArtiklDto item = AnSanad.Details[i];
                    // StateSerial is treated as a comma-separated list of tokens. When it holds
                    // none of the tokens checked below, both the expiry date and the serial number
                    // are cleared.
                    var serialStateList = item.Product.StateSerial.ToStringEmpty().Split(",").ToList();
                    // The expiry date is kept only when the token "3" is present; otherwise it
                    // becomes "", which the parameter object sends as NULL. This changes the item
                    // itself, so the caller sees the cleared value.
                    item.ExpireDate = serialStateList.Contains("3") ? item.ExpireDate : "";

                    // The serial number is kept only when "1" or "2" is present. For example,
                    // "1,3" keeps both the serial and the expiry date, while "3" alone keeps only
                    // the expiry date.
                    item.ProductSerialNumber = serialStateList.Contains("1") || serialStateList.Contains("2")
                            ? item.ProductSerialNumber
                            : null;

                    // Empty or whitespace-only text is sent as NULL. Qty takes its sign from
                    // StateInOut: a StateInOut of -1 with Qty 5 gives -5. UnitRate is
                    // QtyInMainUnit divided by Qty: 24 and 2 give 12.
                    var sqlParamArticle = new
                    {
                        Summary = item.Summery.IsEmpty() ? null : item.Summery,
                        TrackingDate = item.TrackingDate?.Trim().IsEmpty() ?? true ? null : item.TrackingDate,
                        TrackingCode = item.TrackingCode?.Trim().IsEmpty() ?? true ? null : item.TrackingCode,
                        ProductSerialNumber = item.ProductSerialNumber.IsEmpty() ? null : item.ProductSerialNumber,
                        ExpireDate = item.ExpireDate.IsEmpty() ? null : item.ExpireDate,
                        Qty = (decimal)AnSanad.SanadType.StateInOut * item.Qty,
                        UnitRate = item.QtyInMainUnit / item.Qty
                    };

                    // This is the cost in base currency: SumPrice 100 at CurrenctRate 3 gives 300.
                    // It uses CurrenctRate as stored, not the rate of 1 that the currency-rate
                    // argument below substitutes.
                    decimal calculatedPrice = item.SumPrice * item.CurrenctRate;

                    // The flag is set for the five parent types listed. When it is set, or when
                    // StateInOut is not 1, the cost argument passed below is 0.
                    bool isFreeArticle = false;
                    if ((DocumentTypeParent)AnSanad.SanadType.ParentCode == DocumentTypeParent.Buy
                        || (DocumentTypeParent)AnSanad.SanadType.ParentCode == DocumentTypeParent.BuyReturn
                        || (DocumentTypeParent)AnSanad.SanadType.ParentCode == DocumentTypeParent.OldBuy
                        || (DocumentTypeParent)AnSanad.SanadType.ParentCode == DocumentTypeParent.OldBuyReturn
                        || (DocumentTypeParent)AnSanad.SanadType.ParentCode == DocumentTypeParent.FreeBuy) isFreeArticle = true;

                    // The store code is resolved separately for each row from both the document
                    // and the item.
                    var itemStoreCode = ResolveItemStoreCode(AnSanad, item);

                    // A currency code of 0 or less falls back to the base code. The rate argument
                    // is 1 when the currency is the base currency or the rate is 0 or less; for
                    // example, the base currency at rate 3 still passes 1, and a foreign currency
                    // at rate 0 also passes 1.
                    sqlCommand = $@" 
                                     Exec Sp_An_InsertRizSanad {AnSanad.Code}
                                    ,{itemStoreCode}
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
                                    ,{(AnSanad.SanadType.StateInOut == 1 && isFreeArticle.Not() ? calculatedPrice : 0)}
                                    ,{AnSanad.Salmali}
                                    ,{(item.CodeMabnaDetail.Iff(0, -1).NullIf("null"))}
                                    ,NULL
                                    ,@ProductSerialNumber
                                    ,{(item.Currency.Code <= 0 ? baseCurrencyCode : item.Currency.Code)}
                                    ,{(item.Currency.Code == baseCurrencyCode ? 1 : (item.CurrenctRate <= 0 ? 1 : item.CurrenctRate))}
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
                                    ,{item.CodePartProperty.NullIf("null")}
                                    ,@ExpireDate
                                    ,{item.Weight.NullIf("null")}
                                    ,{item.Volume.NullIf("null")}
                                    ,{item.Index.NullIf("null")}
                    ";

                    // Each row is sent as its own command. An exception stops the loop, but rows
                    // sent before it have already been executed.
                    await RepositoryServices.RunExecuteCommandAsync(connection, sqlCommand, sqlParamArticle);
                }
                //update registersource in Factor
                if (LoginInfo.RegistrationSystem != null)
                {
                    // Runs only when the session has a RegistrationSystem. It stamps that system's
                    // DeviceType onto the header, matched on Code and SalMali.
                    sqlCommand = @" UPDATE Factor SET RegistrationSystem = @RegistrationSystem WHERE Code = @Code AND SalMali = @Year";
                    await RepositoryServices.RunExecuteCommandAsync(connection, sqlCommand, new { RegistrationSystem = LoginInfo.RegistrationSystem.DeviceType.ToString(), AnSanad.Code, Year = AnSanad.Salmali });
                }
            }
            catch (Exception ex)
            {
                // A SQL Server error also records its error number. Any exception adds the generic
                // message and the exception text, and the method returns at once without reaching
                // the Code check.
                var errType = ex as SqlException;
                if (errType != null)
                {
                    returnValue.ErrorCode.Add(errType.Number);
                }
                returnValue.ErrorMessage.Add(_translate.ErrorOperation);
                returnValue.ErrorDescription.Add(ex.Message);
                returnValue.Result = false;
                return returnValue;
            }
            // This is reached only when no exception occurred. A code of 0 or less, including the
            // -1 fallback, is reported with the document type's name, even though the detail rows
            // were already attempted.
            if (AnSanad.Code <= 0)
            {
                returnValue.ErrorMessage.Add(_translate.ErrorInsert + " " + AnSanad.SanadType.Name);
                returnValue.Result = false;
                return returnValue;
            }
            return returnValue;
        }

        /// <summary>
        /// AnSanad.Code and Salmali must identify an existing header. Details must hold the full
        /// wanted set of rows: existing ones keep their stored Code, and new ones have a Code of 0
        /// or less. The steps run in a fixed order: header update, linked-row check, delete, then
        /// insert or update for each row.
        /// </summary>
        public async Task<ResultModel> UpdateFactorRowAsync(SqlConnection connection, AnDocument AnSanad)
        {
            var returnValue = new ResultModel();
            var baseCurrencyCode = LoginInfo.BaseCurrencyCode;

            var sqlCommand = "";
            try
            {
                // The same AddressTahvilKala value feeds both the AddressTahvilFactor and
                // AddressTahvilKala columns. The SaveCase text is chosen from SaveTedadi.
                var sqlParam = new
                {
                    Summary = AnSanad.Summery,
                    CustomerDesc = AnSanad.CustomerDesc,
                    Date = AnSanad.Date,
                    AnSanad.EtcTel,
                    AddressTahvilFactor = AnSanad.AddressTahvilKala,
                    ProductDeliveryAddress = AnSanad.AddressTahvilKala,
                    InsertTime = AnSanad.InsertTime,
                    SaveCase = AnSanad.SaveTedadi ? _translate.RegisterNumeral : _translate.RegisterWithSettlement,
                    LoginInfo.UserName
                };

                // Captured once so that EditTime, Date_Edit and date_editm all record the same
                // instant.
                var editDate = DateTime.Now;
                // Overwrites the header matched by SalMali and Code. DateF is derived from @Date
                // by dbo.FarsiDate, while DateM stores @Date directly. Every edit resets
                // MablagBazarYab, Takhfif and IsEbtal to 0 and KarPardaz to null. CodeUser and ID
                // both take AnSanad.Id.
                sqlCommand = $@"UPDATE Factor 
   SET Code_Tarafh = {AnSanad.Customer.Code}
      ,DateF = dbo.FarsiDate(@Date)
	   ,DateM = @Date
      ,CodeAtf = {(AnSanad.CodeAtf.ToLong(-1) > 0 ? AnSanad.CodeAtf.ToLong(-1) : "NULL")}
	   ,CodeUser = {AnSanad.Id.NullIf("null")}
	   ,ID = {AnSanad.Id.NullIf("null")}
      ,StateSanad = {(AnSanad.SaveTedadi.Not()).ToInt(-1)}
      ,State = {AnSanad.SanadType.Code}
      ,Tozihat = @Summary
      ,BazarYab = {AnSanad.Vaseteh.Code.NullIf("null")}
      ,MablagBazarYab = 0
      ,KarPardaz = null
      ,Takhfif = 0
      ,AddressTahvilFactor= @AddressTahvilFactor
      ,CodeUserUpdate = {LoginInfo.UserCode}
      ,SaveCase = @SaveCase
      ,AddressTahvilKala = @ProductDeliveryAddress
      ,InsertTime         = @InsertTime
      ,CodeAnbarMoghabel  = {AnSanad.AnbarMoghabel.Code.NullIf("null")}
	   ,CustomerDesc       = @CustomerDesc
	   ,IsEbtal            = 0
	   ,CodeOwnerShobeh    = {(LoginInfo.BranchCode > 0 ? AnSanad.Branch.Code.ToString() : "NULL")}
	   ,Code_Tarafh2 = {AnSanad.Customer2.Code.NullIf("null")}
	   ,Code_SL_Centers = {AnSanad.SlCenter.Code.NullIf("null")}
	   ,CodeNoePardakht = {AnSanad.SettlementTypeCode.NullIf("null")}
	   ,EtcTel = @EtcTel
	   ,WebUserCode = {AnSanad.WebUserCode.NullIf("null")}
      ,EditTime = '{editDate.GetFullTime()}'
      ,Date_Edit = '{editDate.GetSystemDate()}'
      ,date_editm = {editDate.GetSystemDateToSql()}
      ,RoundAmount = {AnSanad.RoundAmount.NullIf("null")}
      ,RoundAmountBase = {AnSanad.RoundAmountBase.NullIf("null")}
 WHERE SalMali={AnSanad.Salmali} 
   AND Code = {AnSanad.Code}";

                // The header is written before the row checks, so if the linked-row check below
                // aborts, the header changes have already been sent.
                await RepositoryServices.RunExecuteCommandAsync(connection, sqlCommand, sqlParam);

                //حذف قطعاتی که در بین قطعات فاکتور نیستند
                sqlCommand = $@"select count(*) from RizFactor where CodeRizMabna in (
select code from RizFactor 
 WHERE SalMali = {AnSanad.Salmali} 
   AND Factor_No = {AnSanad.Code}
   AND Code NOT IN ({AnSanad.Details.Select(x => x.Code).Join(",")})
)";
                // Counts rows anywhere in RizFactor whose CodeRizMabna points at a row of this
                // header that is about to be deleted. Example: the incoming codes are 15 and 16
                // and the stored rows are 15, 16 and 17; if another row has CodeRizMabna 17, the
                // count is 1.
                var linkedCodeCount = (await RepositoryServices.RunGetSqlResultAsync(connection, sqlCommand)).ToLong(-1);
                // A positive count returns before the DELETE, so no rows are removed. A -1 from an
                // unreadable result does not stop the delete.
                if (linkedCodeCount > 0)
                {
                    returnValue.ErrorMessage.Add(_translate.GetValue("به دلیل وجود ارتباط بین ردیف های فاکتور امکان حذف ردیف فاکتور وجود ندارد"));
                    returnValue.Result = false;
                    return returnValue;
                }
                // Uses the same NOT IN list as the check above, so it deletes exactly the rows
                // that were just counted for references.
                sqlCommand = $@"DELETE RizFactor 
 WHERE SalMali = {AnSanad.Salmali} 
   AND Factor_No = {AnSanad.Code}
   AND Code NOT IN ({AnSanad.Details.Select(x => x.Code).Join(",")})";
                await RepositoryServices.RunExecuteCommandAsync(connection, sqlCommand);

                //درج و یا به روزرسانی قطعات فاکتور
                for (int i = 0; i <= AnSanad.Details.Count - 1; i++)
                {
                    var item = AnSanad.Details[i];
                    // These are the same serial and expiry rules as in GetInsertSqlFactorAsync,
                    // and they also change the item itself.
                    var serialStateList = item.Product.StateSerial.ToStringEmpty().Split(",").ToList();
                    item.ExpireDate = serialStateList.Contains("3") ? item.ExpireDate : "";

                    item.ProductSerialNumber = serialStateList.Contains("1") || serialStateList.Contains("2")
                            ? item.ProductSerialNumber
                            : null;

                    // This is the same base-currency cost and buy-type flag as in the insert
                    // method; the cost argument is 0 unless StateInOut is 1 and the flag is unset.
                    decimal calculatedPrice = item.SumPrice * item.CurrenctRate;

                    bool isFreeArticle = false;
                    if ((DocumentTypeParent)AnSanad.SanadType.ParentCode == DocumentTypeParent.Buy
                        || (DocumentTypeParent)AnSanad.SanadType.ParentCode == DocumentTypeParent.BuyReturn
                        || (DocumentTypeParent)AnSanad.SanadType.ParentCode == DocumentTypeParent.OldBuy
                        || (DocumentTypeParent)AnSanad.SanadType.ParentCode == DocumentTypeParent.OldBuyReturn
                        || (DocumentTypeParent)AnSanad.SanadType.ParentCode == DocumentTypeParent.FreeBuy) isFreeArticle = true;

                    // A Code of 0 or less marks a new row, which goes through
                    // Sp_An_InsertRizSanad. Any other code updates the stored row.
                    if (item.Code <= 0)
                    {
                        var itemStoreCode = ResolveItemStoreCode(AnSanad, item);

                        // Unlike the insert method, the signed Qty and the UnitRate (QtyInMainUnit
                        // divided by Qty) are written into the command text instead of being
                        // passed as parameters.
                        sqlCommand = $@" 
                        Exec Sp_An_InsertRizSanad 
                             {AnSanad.Code}
                            ,{itemStoreCode}
                            ,{item.Product.Code}
                            ,{item.Unit.Code}
                            ,{(decimal)AnSanad.SanadType.StateInOut * item.Qty}
                            ,{item.QtyInMainUnit / item.Qty}
                            ,{item.SumPrice}
                            ,NULL
                            ,@Summary
                            ,@TrackingCode
                            ,@TrackingDate
                            ,NULL
                            ,{item.Takhfif}
                            ,{item.Tax}
                            ,{item.Toll}
                            ,{(AnSanad.SanadType.StateInOut == 1 && isFreeArticle.Not() ? calculatedPrice : 0)}
                            ,{AnSanad.Salmali}
                            ,{(item.CodeMabnaDetail.Iff(0, -1).NullIf("null"))}
                            ,NULL
                            ,@ProductSerialNumber
                            ,{(item.Currency.Code <= 0 ? baseCurrencyCode : item.Currency.Code)}
                            ,{(item.Currency.Code == baseCurrencyCode ? 1 : (item.CurrenctRate <= 0 ? 1 : item.CurrenctRate))}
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
                            ,{item.CodePartProperty.NullIf("null")}
                            ,@ExpireDate
                            ,{item.Weight.NullIf("null")}
                            ,{item.Volume.NullIf("null")}
                            ,{item.Index.NullIf("null")}
                    ";
                    }
                    else
                    {
                        var itemStoreCode = ResolveItemStoreCode(AnSanad, item);

                        // The WHERE clause matches Code, Salmali and Factor_No, so a row belonging
                        // to another header is never touched. The trailing statements then
                        // recompute the base row's QtyReMain as its Abs(Qty) minus the sum of
                        // Abs(Qty) over all rows naming it in CodeRizMabna. Example: base 10 with
                        // linked rows -3 and 4 gives 10 - 7 = 3; with no linked rows, IsNull gives
                        // 0 and the result is 10.
                        sqlCommand = $@"UPDATE RizFactor 
   SET Qty = {(decimal)AnSanad.SanadType.StateInOut * item.Qty}
      ,UnitRate = {item.QtyInMainUnit / item.Qty}
      ,Code_Anbar = {itemStoreCode}
      ,Code_kala = {item.Product.Code}
      ,Code_Unit = {item.Unit.Code}
      ,SumMablagh = {item.SumPrice}
      ,Tozihat = @Summary
      ,Active_No = @TrackingCode
      ,Active_Date = @TrackingDate
      ,Takhfif_Riz = {item.Takhfif}
      ,MablaghMaliyat = {item.Tax}
      ,MablaghAvarez = {item.Toll}
      ,GeymatTamamShodeh = {(AnSanad.SanadType.StateInOut == 1 && isFreeArticle.Not() ? calculatedPrice : 0)}
      ,CodeArz = {(item.Currency.Code <= 0 ? baseCurrencyCode : item.Currency.Code)}
      ,Zarib_Arz = {(item.Currency.Code == baseCurrencyCode ? 1 : (item.CurrenctRate <= 0 ? 1 : item.CurrenctRate))}
      ,SerialNo = @ProductSerialNumber
      ,CodePartProperty = {item.CodePartProperty.NullIf("null")}
      ,ExpireDate = @ExpireDate
      ,Weight = {item.Weight.NullIf("null")}
      ,Volume = {item.Volume.NullIf("null")}
      ,Radif = {item.Index.NullIf("null")}
 WHERE Code = {item.Code}
   AND Salmali = {AnSanad.Salmali} 
   AND Factor_No = {AnSanad.Code}

declare @QtyMandehMabna decimal(19,4)
Set @QtyMandehMabna=(Select Sum(Abs(Qty)) from RizFactor Where CodeRizMabna= {item.CodeMabnaDetail})
Update RizFactor Set QtyReMain=Abs(Qty)-IsNull(@QtyMandehMabna,0) Where Code={item.CodeMabnaDetail}                      ";
                    }

                    // Both branches share these parameters. Whitespace-only tracking values and
                    // serial numbers become NULL, an empty ExpireDate becomes NULL, and Summary is
                    // passed unchanged.
                    var sqlParamItem = new
                    {
                        TrackingDate = item.TrackingDate?.Trim().IsEmpty() ?? true ? null : item.TrackingDate,
                        TrackingCode = item.TrackingCode?.Trim().IsEmpty() ?? true ? null : item.TrackingCode,
                        ProductSerialNumber = item.ProductSerialNumber?.Trim().IsEmpty() ?? true ? null : item.ProductSerialNumber,
                        Summary = item.Summery,
                        ExpireDate = item.ExpireDate.IsEmpty() ? null : item.ExpireDate,
                    };

                    // Runs either the insert batch or the update batch built above, one row per
                    // command.
                    await RepositoryServices.RunExecuteCommandAsync(connection, sqlCommand, sqlParamItem);
                }
            }
            catch (Exception ex)
            {
                // The error handling matches the insert method. Rows executed before the exception
                // stay executed.
                var errType = ex as SqlException;
                if (errType != null)
                {
                    returnValue.ErrorCode.Add(errType.Number);
                }
                returnValue.ErrorMessage.Add(_translate.ErrorOperation);
                returnValue.ErrorDescription.Add(ex.Message);
                returnValue.Result = false;
                return returnValue;
            }
            // Unlike the insert method, there is no final Code check; on success the result object
            // is returned unchanged.
            return returnValue;
        }
    }
}
