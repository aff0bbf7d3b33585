/*
 * Reads and writes correspondent records in the TarafH table and its TarafHV view through Dapper,
 * using the connection context inherited from GenericRepository. Write methods bind the entity's
 * own properties and add flattened Address, Email and NationalCode values as extra parameters.
 * Several reads share one large SELECT built by GetSql, which joins groups, detail accounts,
 * currencies, cities, countries and a fiscal-year balance subquery. The token helper's login info
 * (user, admin flag, branch, active module, current year) decides which rows list queries return
 * and which year the balances cover. List and footer queries append their own conditions to that
 * SQL and hand it to the base class for filtering, sorting and paging, while duplicate and
 * existence checks return a matching code or a count turned into a bool.
 */
using System.Globalization;
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.General;
using RENNOTIA.Valtelix.Application.DTOs.General.Audience;
using RENNOTIA.Valtelix.Application.DTOs.General.Correspondent;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Customer;
using RENNOTIA.Valtelix.Application.Enums.General.Correspondent;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.General;
using Utils;
using Enums = RENNOTIA.Valtelix.Application.Enums;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.General; 
/// <summary>
/// Implements the correspondent repository contract on top of GenericRepository, which supplies
/// _connectionContext and the paging GetAllAsync and GetActionFooterAsync helpers used below.
/// </summary>
internal sealed class CorrespondentRepository : GenericRepository, ICorrespondentRepository {
   /// <summary>
   /// Source of the current login info; its user code, admin flag, branch code, active module and
   /// current year are read while SQL is built, so most queries depend on the caller's session.
   /// </summary>
   private readonly ITokenHelper _tokenHelper;
   /// <summary>
   /// Supplies translated labels that are written into the SQL as N'...' literals: the type names,
   /// the label for a missing club group and the fallback Legal label.
   /// </summary>
   private readonly ITranslate _translate;

   /// <summary>
   /// The connection context goes to the base class; only the two helpers are kept here.
   /// </summary>
   public CorrespondentRepository(IConnectionContext connectionContext, ITokenHelper tokenHelper, ITranslate translate) : base(connectionContext) {
      this._tokenHelper = tokenHelper;
      _translate = translate;
   }
   public async Task InsertAsync(Correspondent entity) {
      // Columns the entity doesn't carry get fixed values: noeetarafh takes the code of one
      // NoeeTarafH row picked by TOP 1, Takhfif and ShenaseBanki get constants, and both date
      // columns receive RegDateLocal. GroupCode is written into the text as a number. PicThumb
      // becomes a NULL literal when the entity has no picture, so no image parameter is needed.
      var sql = $@"
{(entity.Code <= 0 ? "SET @Code = (SELECT ISNULL(MAX(code),0)+1 FROM Tarafh)" : "")}
INSERT INTO TarafH (
   Code,
   Name,
   Famil,
   BirthDate,
   Address,
   TelPhone,
   TelPhoneZarori,
   Tel3,
   CodeEgtesadi,
   Tozihat,
   Email,
   Moain_No,
   Hesab_No,
   noeetarafh,
   Takhfif,
   ShomareHesab,
   ShenaseBanki,
   CodeGrp,
   CodeMelli,
   CodePosti,
   Date_,
   RegDate_Th,
   IsHaghighi,
   MobileNo,
   MobileNo2,
   CityCode,
   HasPriceList1,
   HasPriceList2,
   HasPriceList3,
   HasPriceList4,
   HasPriceList5,
   HasPriceList6,
   IsSupplier,
   IsCustomer,
   IsPersonel,
   IsSeller,
   PicThumb,
   IsActive,
   CountryCode,
   ContactType,
   ZoneCode,
   Lat,
   Lng)
VALUES (
   @Code,
   @FirstName,
   @LastName,
   @BirthDate,
   @Address_Address,
   @Tel,
   @Tel2,
   @Tel3,
   @EconomicCode,
   @Summary,
   @Email_Value,
   @DetailAccountGroupCode,
   @DetailAccountCode,
   (SELECT TOP 1 Code FROM NoeeTarafH ),
   '0',
   @BankAccountNumber,
   '000000000',
   {entity.GroupCode},
   @NationalCode_Value,
   @Address_PostalCode,
   @RegDateLocal,
   @RegDateLocal,
   @Type,
   @MobileNo,
   @MobileNo2,
   @Address_CityCode,
   @AccessPrice1,
   @AccessPrice2,
   @AccessPrice3,
   @AccessPrice4,
   @AccessPrice5,
   @AccessPrice6,
   @IsSupplier,
   @IsCustomer,
   @IsPersonnel,
   @IsMarketer,
   {(entity.PicThumb != null ? "@PicThumb" : "NULL")},
   @IsActive,
   @CountryCode,
   @ContactType,
   @ZoneCode,
   @Lat,
   @Lng)  ";
      // The entity's properties become the parameter template. Output turns @Code into an
      // input-output parameter, and Dapper writes its value back into entity.Code after execution,
      // so the caller sees the generated code (42 in the example above) without a second query.
      var parameters = new DynamicParameters(entity).Output(entity, x => x.Code);
      // Dapper binds only top-level names, so the nested Address, Email and NationalCode values
      // are added under the underscore names the SQL uses. A null Address, Email or NationalCode
      // object leaves those parameters null instead of throwing.
      parameters.AddDynamicParams(new {
         Address_Address = entity.Address?.Address,
         Address_PostalCode = entity.Address?.PostalCode,
         Address_CityCode = entity.Address?.CityCode,
         Email_Value = entity.Email?.Value,
         NationalCode_Value = entity.NationalCode?.Value
      });
      // The code calculation and the insert go to the server as one batch.
      await this._connectionContext.ExecuteAsync(sql, parameters);
   }
   /// <summary>
   /// Overwrites the editable columns of the row whose Code equals entity.Code; a code with no row
   /// changes nothing and raises no error. Moain_No, Hesab_No, Date_, ContactType and noeetarafh
   /// are left untouched, so among these methods the account links change after insert only through
   /// UpdateAudienceDetailAsync.
   /// </summary>
   public async Task UpdateAsync(Correspondent entity) {
      // PicThumb is set to a NULL literal whenever the entity has no picture, so saving an entity
      // without one clears the stored image.
      var sql = $@"UPDATE TarafH  
SET Name = @FirstName,
   Famil = @LastName,
   BirthDate = @BirthDate,
   Address = @Address_Address,
   TelPhone = @Tel,
   TelPhoneZarori = @Tel2,
   Tel3 = @Tel3,
   CodeEgtesadi = @EconomicCode,
   Tozihat = @Summary,
   Email = @Email_Value,
   ShomareHesab  = @BankAccountNumber,
   CodeGrp  = @GroupCode,
   CodeMelli = @NationalCode_Value,
   CodePosti = @Address_PostalCode,
   IsHaghighi  = @Type,
   MobileNo  = @MobileNo,
   MobileNo2  = @MobileNo2,
   CityCode = @Address_CityCode,
   HasPriceList1 = @AccessPrice1,
   HasPriceList2 = @AccessPrice2,
   HasPriceList3 = @AccessPrice3,
   HasPriceList4 = @AccessPrice4,
   HasPriceList5 = @AccessPrice5,
   HasPriceList6 = @AccessPrice6,
   IsSupplier = @IsSupplier,
   IsCustomer = @IsCustomer,
   IsPersonel = @IsPersonnel,
   IsSeller = @IsMarketer,
   PicThumb = {(entity.PicThumb != null ? "@PicThumb" : "NULL")},
   IsActive = @IsActive,
   CountryCode = @CountryCode,
   ZoneCode = @ZoneCode,
   Lat = @Lat,
   Lng = @Lng
WHERE Code = @Code ";
      // Same binding as InsertAsync minus the output parameter, since the code is only matched
      // here and never generated.
      var parameters = new DynamicParameters(entity);
      parameters.AddDynamicParams(new {
         Address_Address = entity.Address?.Address,
         Address_PostalCode = entity.Address?.PostalCode,
         Address_CityCode = entity.Address?.CityCode,
         Email_Value = entity.Email?.Value,
         NationalCode_Value = entity.NationalCode?.Value
      });
      await this._connectionContext.ExecuteAsync(sql, parameters);
   }
   /// <summary>
   /// Changes only the two account link columns, Moain_No and Hesab_No, of one row and leaves every
   /// other column as it is.
   /// </summary>
   public async Task UpdateAudienceDetailAsync(AudienceDetailDto entity) {
      var sql = @"UPDATE TarafH SET 
Moain_No = @DetailAccountGroupCode,
Hesab_No = @DetailAccountCode
WHERE Code = @Code ";
      var parameters = new DynamicParameters(entity);
      // Code, DetailAccountGroupCode and DetailAccountCode are the only values the statement
      // reads; they are added explicitly on top of the entity template.
      parameters.AddDynamicParams(new {
         entity.Code,
         entity.DetailAccountGroupCode,
         entity.DetailAccountCode,
      });
      await this._connectionContext.ExecuteAsync(sql, parameters);
   }
   /// <summary>
   /// Matches the row by code, not by mobile number. The family value becomes both Famil and Name,
   /// Fname is emptied and MobileNo is replaced, so a record edited here shows the family value as
   /// its whole name.
   /// </summary>
   public async Task UpdateByMobile(long code, string family, string mobile) {
      var sql = @"UPDATE TarafH  
SET 
   Famil = @LastName,            
   MobileNo  = @MobileNo,
   Fname='',
   Name=@LastName
WHERE Code = @Code ";
      await this._connectionContext.ExecuteAsync(sql, new {
         LastName = family,
         MobileNo = mobile,
         Code = code,
      });
   }
   /// <summary>
   /// Updates five personal columns of one row by code. birthDay is stored as the string given,
   /// with no parsing or format check here.
   /// </summary>
   public async Task UpdateLiteAsync(long code, string fname, string lname, string address, string email, string birthDay) {
      var sql = @"UPDATE TarafH  
SET Name = @FirstName,
    Famil = @LastName,
    BirthDate = @BirthDate,
    Address = @Address,
    Email=@Email
   WHERE Code=@Code";
      await this._connectionContext.ExecuteAsync(sql, new {
         FirstName = fname,
         LastName = lname,
         BirthDate = birthDay,
         Address = address,
         Email = email,
         Code = code
      });
   }   
   /// <summary>
   /// Deletes the single row whose Code equals code, which is written into the text as a number; a
   /// code with no row deletes nothing.
   /// </summary>
   public async Task DeleteAsync(long code, bool isAudience) {
      var sql = $@"DELETE Tarafh 
WHERE Code = {code} ";
      await this._connectionContext.ExecuteAsync(sql);
   }
   /// <summary>
   /// Returns one correspondent by code with the full GetSql column set, or null when the code has
   /// no row. Passing false for picThumb selects NULL for the image, so the bytes aren't read.
   /// </summary>
   public async Task<CorrespondentDto> GetAsync(long code, bool picThumb = true) {
      var sql = this.GetSql(picThumb, code: code);
      return await this._connectionContext.QueryFirstOrDefaultAsync<CorrespondentDto>(sql);
   }
   /// <summary>
   /// Lists correspondents for grids. The query is GetSql without images, restricted by group
   /// access, optional audience and mobile filters and a selection code list. It is then narrowed
   /// by the branch and detail-account options before the base class applies filter, sort and page.
   /// </summary>
   public async Task<ResultSet<CorrespondentsDto>> GetAllAsync(bool? isAudience = null, bool? hasMobileNo = null, string? selectionCriteria = null, string? filter = null, string? sort = null, int pageNo = -1, bool onlyLoadDetailedAccount = false) {
      var sql = this.GetSql(picThumb: false, isAudience, hasMobileNo: hasMobileNo, selectionCriteria: selectionCriteria, groupAccess: true);
      // With a branch set, a row is kept if it has no detail account or its detail account belongs
      // to that branch. Example for branch 3: a row with no Hesab_No stays, one whose account has
      // CodeShobeh 5 is dropped, and one whose account has no CodeShobeh is also dropped, since a
      // comparison with NULL is not true.
      if (this._tokenHelper.LoginInfo?.BranchCode is > 0) {sql += $" AND (Th.Hesab_No IS NULL OR Tz.CodeShobeh= {this._tokenHelper.LoginInfo?.BranchCode})";}
      if (onlyLoadDetailedAccount) {
         // Tz.ID != 0 also removes rows without a matching detail account, because Tz.ID is then
         // NULL and the comparison isn't true.
         sql += " AND Tz.ID != 0";
      }
      return await base.GetAllAsync<CorrespondentsDto>(sql, filter, pageNo,  sort);
   }
   /// <summary>
   /// Loads one customer by code. It uses the same columns as GetSql plus zone shipping cost and
   /// zone name, but has no club group, image, group-access or module filters. A code of 0 adds no
   /// condition, so the first row of the view is returned. LoginInfo must be set, because the
   /// fiscal year is read from it without a null check.
   /// </summary>
   public async Task<CustomerDto> GetCustomerByCode(long code) {
      // Mondeh_Bed and Mondeh_Bes split the year's net d = Badahkar - Bastankar into a positive
      // debit or credit. NULLIF blanks ABS(d) when it equals -d (for Bed) or d (for Bes), and
      // ISNULL turns that into 0. Example: debits 700 and credits 250 give d 450, so Debit is 450
      // and Credit 0; debits 100 and credits 400 give d -300, so Debit is 0 and Credit 300. A d of
      // 0, or no detail rows at all, gives 0 for both.
      var sql = $@"SELECT 
   Name = Th.FullNameFamil,
   Th.Code,
   LastName = Th.Famil,
   FirstName = Th.Name,
   NationalCode = Th.CodeMelli,
   PostalCode = Th.CodePosti,
   EconomicCode = Th.CodeEgtesadi,
   Email = Th.Email,
   Tel = Th.TelPhone,
   Tel2 = Th.TelPhoneZarori,
   Tel3 = Th.Tel3,
   Tozihat = Th.Tozihat,
   Address = Th.Address,
   MobileNo = Th.MobileNo,
   MobileNo2 = Th.MobileNo2,
   AccessPrice1 = HasPriceList1,
   AccessPrice2 = HasPriceList2,
   AccessPrice3 = HasPriceList3,
   AccessPrice4 = HasPriceList4,
   AccessPrice5 = HasPriceList5,
   AccessPrice6 = HasPriceList6,
   IsPrivate = CASE WHEN ISNULL(Th.IsHaghighi,0) > 1 THEN 0 END,
   Type = Th.IsHaghighi,
   IsCustomer,
   IsPersonnel = IsPersonel,
   IsSupplier,
   IsMarketer = IsSeller,
   Summary = Th.Tozihat,
   DetailAccountId = Tz.ID,
   DetailAccountCode = Th.Hesab_no,
   DetailAccountName = Tz.Name,
   DetailAccountCurrencyCode = Tz.CodeArz,
   DetailAccountCurrencyName = Az.Name,
   DetailAccountCurrencyDecimalCount = Az.DecimalCount,
   GroupCode = Th.CodeGrp,
   GroupName = Hg.Name,
   DetailAccountGroupCode = Th.moain_no,
   DetailAccountGroupName = Mo.Name,
   CityName = Sh.Shahr,
   CityCode,
   ProvinceCode = LEFT(CityCode,2),
   ProvinceName = Sh.Ostan,
   BankAccountNumber = Th.ShomareHesab,
   MaxDebit = EtebarBD,
   BirthDate,
   HasPicThumb = CASE WHEN PicThumb IS NULL OR DATALENGTH(PicThumb) = 0 THEN 0 ELSE 1 END,
   Debit = M.Mondeh_Bed,
   Credit = M.Mondeh_Bes,
   TypeName = 
       CASE 
           WHEN IsHaghighi = 1 THEN N'{_translate.GetValue("حقیقی")}' 
           WHEN IsHaghighi = 0 THEN N'{_translate.GetValue("حقوقی")}' 
           WHEN IsHaghighi = 2 THEN N'{_translate.GetValue("مشارکت مدنی")}' 
           WHEN IsHaghighi = 3 THEN N'{_translate.GetValue("اتباع غیر ایرانی")}' 
           WHEN IsHaghighi = 4 THEN N'{_translate.GetValue("حقیقی غیر ایرانی")}' 
           WHEN IsHaghighi = 5 THEN N'{_translate.GetValue("حقوقی غیر ایرانی")}' 
           ELSE N'{_translate.Legal}' 
       END,
   RegDateLocal = Date_,
   Th.IsActive,           
   CountryCode,
   CountryName = Cn.Name,
   Th.ZoneCode,
   Th.Lat,
   Th.Lng,
   IsAudience = CASE WHEN ISNULL(ContactType,1) = 2 THEN 1 ELSE 0 END,
   ShippingCost=ISNULL(Zo.ShippingCost,0),
   ZoneName=ISNULL(Zo.Name,'')
FROM TarafHV Th WITH(NOLOCK)
LEFT JOIN Th_TarafHGroups Hg ON Hg.Code = Th.CodeGrp 
LEFT JOIN TblTafzili Tz WITH(NOLOCK) ON Tz.Code = Th.Hesab_No 
LEFT JOIN HS_Arzha Az ON Az.Code = Tz.CodeArz 
LEFT JOIN Tblmoain Mo WITH(NOLOCK) ON Mo.Code = Th.Moain_No
LEFT JOIN ValtelixPlusExtDbApp..Gn_Shahr Sh ON Sh.ShahrCode = Th.CityCode 
LEFT JOIN ValtelixPlusExtDbApp..TaxCountry Cn ON Cn.Code = Th.CountryCode 
LEFT JOIN (
   SELECT 
       Rz.code,
       Mondeh_Bed = ISNULL(NULLIF(ABS(Badahkar - Bastankar), -(Badahkar - Bastankar)), 0),
       Mondeh_Bes = ISNULL(NULLIF(ABS(Badahkar - Bastankar), Badahkar - Bastankar), 0)
   FROM TblTafzili Rz 
   LEFT JOIN (
       SELECT 
           Hasab_No,
           Badahkar = SUM(Badahkar),
           Bastankar = SUM(Bastankar) 
       FROM TblDetail 
       WHERE(1 = 1) 
           AND SalMali = {this._tokenHelper.LoginInfo.CurrentYear}
           AND Hasab_No IS NOT NULL 
       GROUP BY Hasab_No 
       )T ON T.Hasab_No = Rz.Code
   )M ON M.Code = Th.Hesab_No  
LEFT JOIN Zone Zo ON Zo.Code=Th.ZoneCode
WHERE 1=1            
   {(code != 0 ? $"AND Th.Code={code}" : "")}    ";
      return await this._connectionContext.QueryFirstOrDefaultAsync<CustomerDto>(sql);
   }
   /// <summary>
   /// Runs the same query as GetCustomerByCode, matched on MobileNo or TelPhone. A null or empty
   /// phone adds no condition, so the first row of the view is returned. The Phone parameter is
   /// always passed but is referenced only when the condition is present.
   /// </summary>
   public async Task<CustomerDto> GetCustomerByPhone(string phone) {
      var sql = $@"SELECT 
   Name = Th.FullNameFamil,
   Th.Code,
   LastName = Th.Famil,
   FirstName = Th.Name,
   NationalCode = Th.CodeMelli,
   PostalCode = Th.CodePosti,
   EconomicCode = Th.CodeEgtesadi,
   Email = Th.Email,
   Tel = Th.TelPhone,
   Tel2 = Th.TelPhoneZarori,
   Tel3 = Th.Tel3,
   Tozihat = Th.Tozihat,
   Address = Th.Address,
   MobileNo = Th.MobileNo,
   MobileNo2 = Th.MobileNo2,
   AccessPrice1 = HasPriceList1,
   AccessPrice2 = HasPriceList2,
   AccessPrice3 = HasPriceList3,
   AccessPrice4 = HasPriceList4,
   AccessPrice5 = HasPriceList5,
   AccessPrice6 = HasPriceList6,
   IsPrivate = CASE WHEN ISNULL(Th.IsHaghighi,0) > 1 THEN 0 END,
   Type = Th.IsHaghighi,
   IsCustomer,
   IsPersonnel = IsPersonel,
   IsSupplier,
   IsMarketer = IsSeller,
   Summary = Th.Tozihat,
   DetailAccountId = Tz.ID,
   DetailAccountCode = Th.Hesab_no,
   DetailAccountName = Tz.Name,
   DetailAccountCurrencyCode = Tz.CodeArz,
   DetailAccountCurrencyName = Az.Name,
   DetailAccountCurrencyDecimalCount = Az.DecimalCount,
   GroupCode = Th.CodeGrp,
   GroupName = Hg.Name,
   DetailAccountGroupCode = Th.moain_no,
   DetailAccountGroupName = Mo.Name,
   CityName = Sh.Shahr,
   CityCode,
   ProvinceCode = LEFT(CityCode,2),
   ProvinceName = Sh.Ostan,
   BankAccountNumber = Th.ShomareHesab,
   MaxDebit = EtebarBD,
   BirthDate,
   HasPicThumb = CASE WHEN PicThumb IS NULL OR DATALENGTH(PicThumb) = 0 THEN 0 ELSE 1 END,
   Debit = M.Mondeh_Bed,
   Credit = M.Mondeh_Bes,
   TypeName = 
       CASE 
           WHEN IsHaghighi = 1 THEN N'{_translate.GetValue("حقیقی")}' 
           WHEN IsHaghighi = 0 THEN N'{_translate.GetValue("حقوقی")}' 
           WHEN IsHaghighi = 2 THEN N'{_translate.GetValue("مشارکت مدنی")}' 
           WHEN IsHaghighi = 3 THEN N'{_translate.GetValue("اتباع غیر ایرانی")}' 
           WHEN IsHaghighi = 4 THEN N'{_translate.GetValue("حقیقی غیر ایرانی")}' 
           WHEN IsHaghighi = 5 THEN N'{_translate.GetValue("حقوقی غیر ایرانی")}' 
           ELSE N'{_translate.Legal}' 
       END,
   RegDateLocal = Date_,
   Th.IsActive,           
   CountryCode,
   CountryName = Cn.Name,
   Th.ZoneCode,
   Th.Lat,
   Th.Lng,
   IsAudience = CASE WHEN ISNULL(ContactType,1) = 2 THEN 1 ELSE 0 END,
   ShippingCost=ISNULL(Zo.ShippingCost,0),
   ZoneName=ISNULL(Zo.Name,'')
FROM TarafHV Th WITH(NOLOCK)
LEFT JOIN Th_TarafHGroups Hg ON Hg.Code = Th.CodeGrp 
LEFT JOIN TblTafzili Tz WITH(NOLOCK) ON Tz.Code = Th.Hesab_No 
LEFT JOIN HS_Arzha Az ON Az.Code = Tz.CodeArz 
LEFT JOIN Tblmoain Mo WITH(NOLOCK) ON Mo.Code = Th.Moain_No
LEFT JOIN ValtelixPlusExtDbApp..Gn_Shahr Sh ON Sh.ShahrCode = Th.CityCode 
LEFT JOIN ValtelixPlusExtDbApp..TaxCountry Cn ON Cn.Code = Th.CountryCode 
LEFT JOIN (
   SELECT 
       Rz.code,
       Mondeh_Bed = ISNULL(NULLIF(ABS(Badahkar - Bastankar), -(Badahkar - Bastankar)), 0),
       Mondeh_Bes = ISNULL(NULLIF(ABS(Badahkar - Bastankar), Badahkar - Bastankar), 0)
   FROM TblTafzili Rz 
   LEFT JOIN (
       SELECT 
           Hasab_No,
           Badahkar = SUM(Badahkar),
           Bastankar = SUM(Bastankar) 
       FROM TblDetail 
       WHERE(1 = 1) 
           AND SalMali = {this._tokenHelper.LoginInfo.CurrentYear}
           AND Hasab_No IS NOT NULL 
       GROUP BY Hasab_No 
       )T ON T.Hasab_No = Rz.Code
   )M ON M.Code = Th.Hesab_No  
LEFT JOIN Zone Zo ON Zo.Code=Th.ZoneCode
WHERE 1=1            
   {(!string.IsNullOrEmpty(phone) ? "AND (Th.MobileNo=@Phone OR Th.TelPhone=@Phone)" : "")}           ";
      return await this._connectionContext.QueryFirstOrDefaultAsync<CustomerDto>(sql, new { Phone = phone });
   }
   /// <summary>
   /// Builds a one-row order summary for one customer over the current fiscal year, from its
   /// invoices in Factor, their lines in RizFactor and the tips in Res_Ordering. Because the final
   /// SELECT is a pure aggregate, it returns a row even when the customer has no orders.
   /// </summary>
   public async Task<CustomerOrderSummaryDto> GetCustomerOrderSummary(long code) {
      // The year comes from login info through ToShort with -1 passed. It is written into the
      // batch as @salMali, which scopes the invoices, their line totals and their tips.
      var salMali = this._tokenHelper.LoginInfo?.CurrentYear.ToShort(-1);
      // FactorPrice totals each invoice as SumMablagh + MablaghAvarez + MablaghMaliyat -
      // Takhfif_Riz, with nulls as 0 (1000, 90, 0 and 50 give 1040). DaysSinceLastOrder is -1 with
      // no orders, otherwise the days from the latest date_regm to now. The interval average uses
      // LAG over dates and drops the first order's null gap: orders on days 1, 4 and 10 give gaps
      // of 3 and 6, an average of 4.50. Zero or one order gives NULL. TotalOrderAmount is NULL,
      // not 0, when there are no orders.
      var sql = $@"DECLARE @CodeTarafh INT = {code};
DECLARE @salMali INT = {salMali};

WITH FactorPrice AS
(
    SELECT
        Factor_No,
        SalMali,
        SUM(
            ISNULL(SumMablagh, 0)
            + ISNULL(MablaghAvarez, 0)
            + ISNULL(MablaghMaliyat, 0)
            - ISNULL(Takhfif_Riz, 0)
        ) AS SumPrice
    FROM RizFactor
    GROUP BY Factor_No, SalMali
),
Ordering AS
(
    SELECT InvoiceSerial, InvoiceFiscalYear, MAX(ISNULL(TipAmount, 0)) AS TipAmount
    FROM Res_Ordering
    GROUP BY InvoiceSerial, InvoiceFiscalYear
),
CustomerOrders AS
(
    SELECT f.Code AS FactorCode, f.date_regm, ISNULL(fp.SumPrice, 0) AS OrderAmount, ISNULL(o.TipAmount, 0) AS TipAmount
    FROM Factor f
    LEFT JOIN FactorPrice fp ON fp.Factor_No = f.Code AND fp.SalMali = @salMali
    LEFT JOIN Ordering o ON o.InvoiceSerial = f.Code AND o.InvoiceFiscalYear = @salMali

    WHERE f.Code_Tarafh = @CodeTarafh AND f.SalMali = @salMali
)

SELECT 
    CASE
        WHEN COUNT(*) = 0 THEN -1
        ELSE DATEDIFF(DAY, MAX(date_regm), GETDATE())
    END AS DaysSinceLastOrder,

    (
   SELECT AVG(CAST(DaysBetweenOrders AS DECIMAL(18, 2)))
   FROM (
           SELECT
               DATEDIFF(
                   DAY,
                   LAG(date_regm) OVER (ORDER BY date_regm),
                   date_regm
               ) AS DaysBetweenOrders
           FROM CustomerOrders
       ) x
   WHERE DaysBetweenOrders IS NOT NULL
   ) AS AverageOrderIntervalDays,

    COUNT(*) AS TotalOrders,

    (SELECT TOP 1 OrderAmount FROM CustomerOrders ORDER BY date_regm DESC) AS LastOrderAmount,
    (SELECT TOP 1 FactorCode FROM CustomerOrders ORDER BY date_regm DESC) AS LastOrderSerial,

    SUM(OrderAmount) AS TotalOrderAmount,

    AVG(CAST(TipAmount AS DECIMAL(18, 2))) AS AverageTip

FROM CustomerOrders;";

      return await this._connectionContext.QueryFirstOrDefaultAsync<CustomerOrderSummaryDto>(sql);   
   }
   /// <summary>
   /// Computes footer values over correspondents that have a detail account, using the group access
   /// and branch rules GetAllAsync applies. GetActionFooterAsync does the footer calculation itself
   /// from actionFooter and filter.
   /// </summary>
   public async Task<CorrespondentActionDto> GetActionAsync(string actionFooter, string? filter = null) {
      var sql = this.GetSql(false, isAudience: false, groupAccess: true);
      if (this._tokenHelper.LoginInfo?.BranchCode is > 0) {sql += $" AND (Th.Hesab_No IS NULL OR Tz.CodeShobeh= {this._tokenHelper.LoginInfo?.BranchCode})";}
      return await this.GetActionFooterAsync<CorrespondentActionDto>(actionFooter, sql, filter);
   }
   /// <summary>
   /// Returns short correspondent items for pickers. Unlike in GetSql, the Th_LinkTarafHGroupsUser
   /// join is always present here, keyed by the login user code or 0, and the access condition is
   /// added only for non-admin users. ActiveModule and IsAdminUser are read from LoginInfo without
   /// a null check.
   /// </summary>
   public async Task<ResultSet<CorrespondentItemDto>> GetItemsAsync(bool? isAudience = null, FinancialType? financialType = null, bool? assignToPersonnel = null, bool? isActive = null, string? search = null, string? selectedCode = null, int pageNo = 1, bool? byIdentity = null) {
      // Sort and filter clauses come from the base helpers. Code descending is the default order,
      // and the Code, Name, mobile and phone fields are passed for searching.
      var sortCombo = GetSortCombo(selectedCode, "Code desc", fieldCode: "Code");
      var filterCombo = GetFilterCombo(search, "Code", "Name", "Code,Name,MobileNo,MobileNo2,Tel,Tel2,Tel3");
      // When byIdentity is true, the text search is replaced by an exact code match built from
      // search through ToLong with -1 passed.
      if (byIdentity is { } value && value) {
         filterCombo = "WHERE ((Code=" + search.ToLong(-1) + "))";
      }

      // isAudience true keeps rows with no detail account and false keeps rows with one. isActive
      // compares IsActive with its ToInt value. assignToPersonnel true keeps codes found in
      // Ed_Personel and false keeps the rest. As in GetSql, three modules exclude codes 1 and 2
      // and two fixed names.
      var sql = $@"SELECT 
   Th.Code,
   Name = Th.FullNameFamil,
   DetailAccountCode = Tz.Code,
   DetailAccountName = Tz.Name,
   DetailAccountId = Tz.Id,
   DetailAccountCurrencyDecimalCount = Az.DecimalCount,
   DetailAccountCurrencyCode = Tz.CodeArz,
   DetailAccountGroupCode = Th.moain_no,
   MobileNo = MobileNo,
   MobileNo2,
   Address,
   Th.IsActive,
   Email,
   Tel = Th.TelPhone,
   Tel2 = Th.TelPhoneZarori,
   Tel3 = Th.Tel3,
   NationalCode = CodeMelli,
   ZoneCode=ISNULL(Zo.Code,-1),
   ZoneName=ISNULL(Zo.Name,''),
   ShippingCost=ISNULL(Zo.ShippingCost,0)
FROM TarafHV Th 
LEFT JOIN TblTafzili Tz ON Tz.Code = Th.Hesab_No 
LEFT JOIN HS_Arzha Az ON Az.Code = Tz.CodeArz 
LEFT JOIN [Zone] Zo ON Zo.Code=Th.ZoneCode
LEFT JOIN Th_TarafHGroups Hg ON Hg.Code = Th.CodeGrp 
LEFT JOIN Th_LinkTarafHGroupsUser Li ON Li.CodeGroup = Hg.Code AND Li.CodeUser = {_tokenHelper?.LoginInfo?.UserCode ?? 0}
WHERE 1=1 
   {(isAudience == true ? "AND ISNULL(Hesab_No,0) = 0 " : "")}
   {(isAudience == false ? "AND ISNULL(Hesab_No,0) <> 0" : "")}
   {(isActive.HasValue is true ? $"AND Th.IsActive={TextExtensions.ToInt(isActive, -1)}" : "")}
   {(assignToPersonnel.HasValue is true ? "AND Th.Code " + (assignToPersonnel.Value ? "IN" : "NOT IN") + " (SELECT Code FROM Ed_Personel)" : "")}
   {(this._tokenHelper.LoginInfo.ActiveModule is Enums.ValtelixModule.Raaea or Enums.ValtelixModule.DataAnalysis or Enums.ValtelixModule.Customer ? " AND Th.Code NOT IN(1,2) AND Th.Name NOT IN (N' افتتاحیه و اختتامیه',N'حساب انتظامی') " : "")}
   {(this._tokenHelper.LoginInfo.IsAdminUser == false ? "AND (ISNULL(Hg.IsAllUserCredit,1) = 1 OR Li.CodeUser IS NOT NULL)" : "")}";
      // The financial role adds one flag condition. Supplier and Customer treat a NULL flag as 0,
      // and any value other than the four listed roles adds nothing.
      if (financialType.HasValue) {
         sql += financialType switch {
            FinancialType.Seller => " AND IsSeller = 1 ",
            FinancialType.Personnel => " AND IsPersonel = 1 ",
            FinancialType.Supplier => " AND ISNULL(IsSupplier,0) = 1 ",
            FinancialType.Customer => " AND ISNULL(IsCustomer,0) = 1 ",
            _ => ""
         };
      }
      return await base.GetAllAsync<CorrespondentItemDto>(sql, filterCombo, pageNo, sortCombo);
   }
   /// <summary>
   /// Finds active correspondents whose mobile number is longer than nine characters and whose
   /// BirthDate matches birthDate in characters 6 through 10. For values shaped like yyyy/mm/dd
   /// those characters are mm/dd, so 1990/05/12 matches every record born on 05/12 in any year.
   /// </summary>
   public async Task<ResultSet<CorrespondentItemDto>> GetAllByBirthDate(string birthDate) {
      var sql = @"SELECT Name= FullNameFamil
      ,MobileNo
      ,Email
      ,Summary = Tozihat
  FROM TarafHV
 WHERE LEN(MobileNo)>9 
   AND SUBSTRING(BirthDate,6,5) = SUBSTRING(@BirthDate,6,5)
   AND IsActive = 1";
      return await base.GetAllAsync<CorrespondentItemDto>(sql, param: new {BirthDate = birthDate});
   }
   /// <summary>
   /// True when at least one correspondent is linked to the detail account, found by counting
   /// TarafH rows whose Hesab_No equals the code.
   /// </summary>
   public async Task<bool> HasLinkDetailAccountAsync(long detailAccountCode) {
      var sql = $@"SELECT COUNT(*) 
  FROM TarafH 
 WHERE Hesab_No = {detailAccountCode}";
      return await this._connectionContext.ExecuteScalarAsync<long>(sql) > 0;
   }
   /// <summary>
   /// True when at least one correspondent belongs to the group, counted on CodeGrp.
   /// </summary>
   public async Task<bool> HasLinkCorrespondentGroupAsync(long correspondentGroupCode) {
      var sql = $@"SELECT COUNT(*) 
  FROM TarafH 
 WHERE CodeGrp = {correspondentGroupCode}";
      return await this._connectionContext.ExecuteScalarAsync<long>(sql) > 0;
   }
   /// <summary>
   /// Lists correspondents together with their subsidiary and detail accounts. The inner joins keep
   /// only correspondents that are in a group and whose detail account sits under an active
   /// subsidiary passing the CodeShenavar prefix filter. A missing currency still keeps the row.
   /// </summary>
   public async Task<ResultSet<CorrespondentWithAccountDto>> GetAllWithAccountAsync(string? filter = null, string? sort = null, int pageNo = -1) {
      // Code joins the subsidiary and correspondent codes with a slash, so subsidiary 1103 and
      // correspondent 42 give 1103/42. A NULL DeActiveSalMali counts as 999999, so such
      // subsidiaries pass the year test.
      string sql = @"SELECT Code = CAST(Mo.Code as varchar)+'/'+CAST(Th.Code as varchar)
      ,Name = Th.FullNameFamil
      ,GroupCode = Th.CodeGrp
      ,GroupName = G.Name
      ,NationalCode = CodeMelli
      ,MobileNo = Th.MobileNo
      ,Address
      ,SubsidiaryAccountCode = Mo.Code
      ,SubsidiaryAccountName = Mo.Name
      ,DetailAccountCode = Th.Hesab_No
      ,DetailAccountName = Tf.Name
      ,CurrencyCode = Tf.CodeArz
      ,CurrencyName = Az.Name
  FROM TblMoainShenavar Ms
 INNER JOIN Tbltafzili Tf ON Tf.CodeMoain = Ms.CodeShenavar 
 INNER JOIN TarafHV Th ON Th.Hesab_No=Tf.Code 
 INNER JOIN Th_TarafHGroups G ON G.Code = Th.CodeGrp
  LEFT JOIN HS_Arzha Az ON Az.Code=Tf.CodeArz 
 INNER JOIN Tblmoain Mo ON Mo.Code=Ms.CodeMoain 
 WHERE Mo.IsActive=1 
   AND ISNULL(DeActiveSalMali,999999)>@CurrentYear
   AND LEFT(CodeShenavar,3)=992";         
      // The current year is passed as a parameter after ToShort conversion.
      return await base.GetAllAsync<CorrespondentWithAccountDto>(sql, filter, pageNo, sort, param: new { CurrentYear = this._tokenHelper.LoginInfo.CurrentYear.ToShort() }); 
   }
   /// <summary>
   /// Returns the full name for a code, or null when the code has no row.
   /// </summary>
   public async Task<string> GetName(long code) {
      var sql = $@"SELECT FullNameFamil FROM TarafHV WHERE Code = {code}";
      return await this._connectionContext.ExecuteScalarAsync<string>(sql);
   }
   /// <summary>
   /// Returns the mobile number for a code, read from the table with NOLOCK, or null when there is
   /// no row or no number.
   /// </summary>
   public async Task<string> GetMobileNo(long code) {
      var sql = $@"SELECT MobileNo FROM TarafH WITH(NOLOCK) WHERE Code = {code}";
      return await this._connectionContext.ExecuteScalarAsync<string>(sql);
   }
   /// <summary>
   /// Returns the next code by the same formula InsertAsync applies: 1 on an empty table, 42 when
   /// the highest code is 41.
   /// </summary>
   public async Task<long> GetMaxCodeAsync() {
      var sql = @"SELECT ISNULL(MAX(code),0)+1 FROM Tarafh";
      return await this._connectionContext.ExecuteScalarAsync<long>(sql);
   }
   /// <summary>
   /// Builds the shared correspondent SELECT used by GetAsync, GetAllAsync and GetActionAsync. The
   /// text ends inside the WHERE clause, so callers can append further AND conditions. The
   /// Th_LinkTarafHGroupsUser join and the access condition that reads Li.CodeUser are both added
   /// only when groupAccess is true and the user is not an admin, so they must change together.
   /// </summary>
   private string GetSql(bool picThumb, bool? isAudience = null, long? defaulCustomerCode = null, bool? hasMobileNo = null, long? code = null, string? selectionCriteria = null, bool? groupAccess = null) {
      // Without login info, the user counts as non-admin and the module falls back to Raaea. Raaea
      // is one of the modules that trigger the exclusion of codes 1 and 2 below.
      var isAdmin = this._tokenHelper?.LoginInfo?.IsAdminUser ?? false;
      var activeModule = this._tokenHelper?.LoginInfo?.ActiveModule ?? Enums.ValtelixModule.Raaea;

      // IsPrivate is 0 when IsHaghighi is above 1 and NULL otherwise, since the CASE has no ELSE.
      // TypeName maps IsHaghighi values 0 to 5 to translated labels and anything else, NULL
      // included, to Legal. RemainMaxDebit applies only when EtebarBD is above 0. Since one of
      // Debit and Credit is 0, it equals the balance size minus EtebarBD: 1000 with Debit 300
      // gives -700. The club group comes from the open history row with the highest Id. The
      // balance year falls back to the first four characters of the system date.
      var sql = $@"SELECT 
   ClubGroupName=ISNULL(Gp.GroupName,N'{_translate.GetValue("فاقد گروه")}' ),
   Name = Th.FullNameFamil,
   Th.Code,
   LastName = Th.Famil,
   FirstName = Th.Name,
   NationalCode = Th.CodeMelli,
   PostalCode = Th.CodePosti,
   EconomicCode = Th.CodeEgtesadi,
   Email = Th.Email,
   Tel = Th.TelPhone,
   Tel2 = Th.TelPhoneZarori,
   Tel3 = Th.Tel3,
   Address = Th.Address,
   MobileNo = Th.MobileNo,
   MobileNo2 = Th.MobileNo2,
   AccessPrice1 = HasPriceList1,
   AccessPrice2 = HasPriceList2,
   AccessPrice3 = HasPriceList3,
   AccessPrice4 = HasPriceList4,
   AccessPrice5 = HasPriceList5,
   AccessPrice6 = HasPriceList6,
   IsPrivate = CASE WHEN ISNULL(Th.IsHaghighi,0) > 1 THEN 0 END,
   Th.Tozihat,
   Type = Th.IsHaghighi,
   IsCustomer,
   IsPersonnel = IsPersonel,
   IsSupplier,
   IsMarketer = IsSeller,
   Summary = Th.Tozihat,
   DetailAccountId = Tz.ID,
   DetailAccountCode = Th.Hesab_no,
   DetailAccountName = Tz.Name,
   DetailAccountCurrencyCode = Tz.CodeArz,
   DetailAccountCurrencyName = Az.Name,
   DetailAccountCurrencyDecimalCount = Az.DecimalCount,
   GroupCode = Th.CodeGrp,
   GroupName = Hg.Name,
   DetailAccountGroupCode = Th.moain_no,
   DetailAccountGroupName = Mo.Name,
   CityName = Sh.Shahr,
   CityCode,
   ProvinceCode = LEFT(CityCode,2),
   ProvinceName = Sh.Ostan,
   BankAccountNumber = Th.ShomareHesab,
   MaxDebit = EtebarBD,
   BirthDate,
   HasPicThumb = CASE WHEN PicThumb IS NULL OR DATALENGTH(PicThumb) = 0 THEN 0 ELSE 1 END,
   Debit = M.Mondeh_Bed,
   Credit = M.Mondeh_Bes,
   RemainMaxDebit = 
       CASE 
           WHEN ISNULL(EtebarBD, 0) > 0 THEN (ISNULL(M.Mondeh_Bed, 0) + ISNULL(M.Mondeh_Bes, 0)) - ISNULL(EtebarBD, 0)
           ELSE 0
       END,
   TypeName = 
       CASE 
           WHEN IsHaghighi = 1 THEN N'{_translate.GetValue("حقیقی")}' 
           WHEN IsHaghighi = 0 THEN N'{_translate.GetValue("حقوقی")}' 
           WHEN IsHaghighi = 2 THEN N'{_translate.GetValue("مشارکت مدنی")}' 
           WHEN IsHaghighi = 3 THEN N'{_translate.GetValue("اتباع غیر ایرانی")}' 
           WHEN IsHaghighi = 4 THEN N'{_translate.GetValue("حقیقی غیر ایرانی")}' 
           WHEN IsHaghighi = 5 THEN N'{_translate.GetValue("حقوقی غیر ایرانی")}' 
           ELSE N'{_translate.Legal}' 
       END,
   RegDateLocal = Date_,
   Th.IsActive,
   PicThumb = {(picThumb? "PicThumb" : "NULL")},
   CountryCode,
   CountryName = Cn.Name,
   Th.ZoneCode,
   Th.Lat,
   Th.Lng,
   IsAudience = CASE WHEN ISNULL(ContactType,1) = 2 THEN 1 ELSE 0 END
FROM TarafHV Th WITH(NOLOCK)
LEFT JOIN (
    SELECT 
        cgh.UserCode,
        cgh.ClubGroupId,
        cgh.StartDate,
        cgh.EndDate
    FROM Club_CustomerGroupHistory cgh
    WHERE cgh.EndDate IS NULL
        AND cgh.Id IN (
            SELECT TOP 1 Id
            FROM Club_CustomerGroupHistory sub
            WHERE sub.UserCode = cgh.UserCode
                AND sub.EndDate IS NULL
            ORDER BY sub.Id DESC
        )
) AS Cgh ON Cgh.UserCode = Th.Code
LEFT JOIN Club_Group Gp ON Gp.Id = Cgh.ClubGroupId 
LEFT JOIN Th_TarafHGroups Hg ON Hg.Code = Th.CodeGrp 
LEFT JOIN TblTafzili Tz WITH(NOLOCK) ON Tz.Code = Th.Hesab_No 
LEFT JOIN HS_Arzha Az ON Az.Code = Tz.CodeArz 
LEFT JOIN Tblmoain Mo WITH(NOLOCK) ON Mo.Code = Th.Moain_No
LEFT JOIN ValtelixPlusExtDbApp..Gn_Shahr Sh ON Sh.ShahrCode = Th.CityCode 
LEFT JOIN ValtelixPlusExtDbApp..TaxCountry Cn ON Cn.Code = Th.CountryCode 
LEFT JOIN (
   SELECT 
       Rz.code,
       Mondeh_Bed = ISNULL(NULLIF(ABS(Badahkar - Bastankar), -(Badahkar - Bastankar)), 0),
       Mondeh_Bes = ISNULL(NULLIF(ABS(Badahkar - Bastankar), Badahkar - Bastankar), 0)
   FROM TblTafzili Rz WITH(NOLOCK)
   LEFT JOIN (
       SELECT 
           Hasab_No,
           Badahkar = SUM(Badahkar),
           Bastankar = SUM(Bastankar) 
       FROM TblDetail  WITH(NOLOCK)
       WHERE(1 = 1) 
           AND SalMali = {this._tokenHelper?.LoginInfo?.CurrentYear ?? DateExtensions.GetSystemDate(DateTime.Now).Substring(0, 4).ToLong(-1)}
           AND Hasab_No IS NOT NULL 
       GROUP BY Hasab_No 
       )T ON T.Hasab_No = Rz.Code
   )M ON M.Code = Th.Hesab_No 
{(groupAccess.ToBool(false) && isAdmin.Not() ? $@"LEFT JOIN Th_LinkTarafHGroupsUser Li ON Li.CodeGroup = Hg.Code AND Li.CodeUser = {this._tokenHelper?.LoginInfo?.UserCode ?? 0}" : "")}    
WHERE 1=1
   {(isAudience == true ? "AND ISNULL(Th.Hesab_No,0) = 0 " : "")}
   {(isAudience == false ? "AND ISNULL(Th.Hesab_No,0) <> 0" : "")}
   {(hasMobileNo.HasValue is true ? "AND Th.MobileNo IS NOT NULL" : "")}
   {(code.HasValue is true ? $"AND Th.Code={code}" : "")}
   {(selectionCriteria.IsNotEmpty() ? "AND Th.Code IN (" + ToCodeList(selectionCriteria!) + ")" : "")}
   {(groupAccess.ToBool(false) && isAdmin.Not() ? "AND (ISNULL(Hg.IsAllUserCredit,1) = 1 OR Li.CodeUser IS NOT NULL)" : "")}
   {activeModule switch {
      Enums.ValtelixModule.Raaea or Enums.ValtelixModule.DataAnalysis or Enums.ValtelixModule.Customer => " AND Th.Code NOT IN(1,2) AND Th.Name NOT IN (N' افتتاحیه و اختتامیه',N'حساب انتظامی') ",
      _ => ""
   }}";
      return sql;
   }
   /// <summary>
   /// Turns a comma-separated selection into a numeric IN list. Each entry is trimmed of spaces and
   /// single quotes and parsed as an invariant integer, and entries that don't parse are dropped.
   /// Example: '5', 7,x,,12 gives 5,7,12.
   /// </summary>
   private static string ToCodeList(string criteria) {
      var codes = criteria.Split(',', StringSplitOptions.RemoveEmptyEntries)
         .Select(x => long.TryParse(x.Trim().Trim('\''), NumberStyles.Integer, CultureInfo.InvariantCulture, out var value) ? (long?)value : null)
         .Where(x => x.HasValue)
         .Select(x => x!.Value.ToString(CultureInfo.InvariantCulture));
      var list = string.Join(",", codes);
      // An empty result becomes NULL, so IN (NULL) matches no rows instead of producing an empty
      // IN list.
      return list.Length > 0 ? list : "NULL";
   }
   
   /// <summary>
   /// True when a courier row references the correspondent. ExecuteScalar yields the first code
   /// found, or 0 when there is none, which reads as false. A code of 0 adds no condition, so a
   /// courier link to any correspondent counts.
   /// </summary>
   public async Task<bool> IsEntityUseInCourierAsync(long code) {
      string sql = $@"SELECT
   T2.Code
FROM Res_Courier T1
INNER JOIN TarafHV T2 ON T1.CorrespondentCode = T2.Code
WHERE 1=1
{(code!=0 ? $"AND T2.Code={code}" : "")}";
      return await this._connectionContext.ExecuteScalarAsync<long>(sql) > 0;
   }
   /// <summary>
   /// Counts rows with this code in the TarafH table itself rather than in the view.
   /// </summary>
   public async Task<bool> IsEntityExistsAsync(long code) {
      string sql = $@"SELECT COUNT(*) FROM Tarafh WHERE Code = {code}";
      return await this._connectionContext.ExecuteScalarAsync<long>(sql) > 0;
   }
   /// <summary>
   /// Same existence test as IsEntityExistsAsync, under the name the shop invoice validators use.
   /// </summary>
   public async Task<bool> IsExiteAsync(long code, CancellationToken cancellationToken = default) {
      return await IsEntityExistsAsync(code);
   }
   /// <summary>
   /// Compares full names with all spaces removed on both sides, so 'A B' and 'AB' count as
   /// duplicates. Passing code excludes that record, so an edit doesn't match itself.
   /// </summary>
   public async Task<bool> IsDuplicatedAsync(string fullName, long? code = null) {
      string sql = $@"SELECT COUNT(*) FROM TarafhV
WHERE Replace(FullNameFamil,' ','') = @FullName
{(code.HasValue ? $"AND Code !={code}" : "")}";
      var parameters = new { FullName = fullName.Replace(" ", "") };
      return await this._connectionContext.ExecuteScalarAsync<long>(sql, parameters) > 0;
   }
   /// <summary>
   /// Returns the code of a record whose MobileNo or MobileNo2 equals either given number, or 0
   /// when none does. An empty mobileNo turns the first group into 1=0, and the OR that starts the
   /// mobileNo2 group keeps the expression valid. With both numbers empty the clause is (1=0) and
   /// no row matches.
   /// </summary>
   public async Task<long> GetDuplicatedCodeByMobileNoAsync(string mobileNo, string mobileNo2, long? code = null) {
      string sql = $@"SELECT Code FROM TarafhV
WHERE 1=1 AND (
{(mobileNo.IsNotEmpty() ? "MobileNo = @MobileNo OR MobileNo2 = @MobileNo" : "1=0")}
{(mobileNo2.IsNotEmpty() ? "OR MobileNo = @MobileNo2 OR MobileNo2 = @MobileNo2" : "")}
)
{(code.HasValue ? $"AND Code !={code}" : "")}";
      var parameters = new { MobileNo = mobileNo, MobileNo2 = mobileNo2 };
      return await this._connectionContext.QueryFirstOrDefaultAsync<long>(sql, parameters);
   }
   /// <summary>
   /// Each non-empty phone input is matched against TelPhone, TelPhoneZarori and Tel3. Every
   /// condition starts and ends with a space, so an OR placed between them stays separate from the
   /// column names. With no input the WHERE becomes 1 != 1 and the result is 0.
   /// </summary>
   public async Task<long> GetDuplicatedCodeByTelAsync(string tel, string tel2, string tel3, long? code = null) {
      var conditions = new List<string>();
      if (tel.IsNotEmpty()) {
         conditions.Add($@" TelPhone = @Tel OR TelPhoneZarori = @Tel OR Tel3 = @Tel ");
      }
      if (tel2.IsNotEmpty()) {
         conditions.Add($@" TelPhone = @Tel2 OR TelPhoneZarori = @Tel2 OR Tel3 = @Tel2 ");
      }
      if (tel3.IsNotEmpty()) {
         conditions.Add($@" TelPhone = @Tel3 OR TelPhoneZarori = @Tel3 OR Tel3 = @Tel3 ");
      }
      string sql = $@"SELECT Code FROM TarafhV
WHERE 
{(conditions.Count > 0 ? $"({conditions.Join("OR")})" : "1 != 1")}
{(code.HasValue ? $"AND Code !={code}" : "")}";
      var parameters = new { Tel = tel, Tel2 = tel2, Tel3 = tel3 };
      return await this._connectionContext.QueryFirstOrDefaultAsync<long>(sql, parameters);
   }
   /// <summary>
   /// Returns the code of a record with the same CodeMelli, read from the table, or 0. A null
   /// nationalCode matches nothing, because = NULL is never true.
   /// </summary>
   public async Task<long> GetDuplicatedCodeByNationalCodeAsync(string nationalCode, long? code = null) {
      string sql = $@"SELECT Code
FROM TarafH 
WHERE CodeMelli = @NationalCode 
{(code.HasValue ? $"AND Code <> {code}" : "")}";
      var parameters = new { NationalCode = nationalCode };
      return await this._connectionContext.QueryFirstOrDefaultAsync<long>(sql, parameters);
   }
   /// <summary>
   /// The inner query groups each correspondent's invoice lines by purchase date and current club
   /// group, and exposes PurchaseAmount, PurchaseDate, PurchaseCount and ClubGroupId to the outer
   /// filter. filter is placed after the alias T as raw text, so it must be a complete clause over
   /// those columns. DISTINCT then returns each matching correspondent once.
   /// </summary>
   public async Task<ResultSet<AudiencePurchaseDto>> GetListByPurchaseFilters(string filter) {
      var sql = $@"SELECT distinct Code,Name,MobileNo FROM (
SELECT
	T1.Code,
   Name = T1.FullNameFamil,
   MobileNo = T1.MobileNo,
	PurchaseAmount = SUM(T2.KhalesSanad),
	PurchaseDate = T2.Fc_DateM,
	PurchaseCount = Count(*),
   Ch.ClubGroupId
FROM TarafHV T1
LEFT JOIN Full_Factor_RizFactor T2 ON T1.Code = T2.FC_Code_Tarafh
LEFT JOIN Club_CustomerGroupHistory Ch ON Ch.UserCode = T1.Code AND Ch.EndDate is NULL
group by T1.Code,T1.FullNameFamil,T2.Fc_DateM,T1.MobileNo,Ch.ClubGroupId
) T
{filter}";
      return await this.GetAllAsync<AudiencePurchaseDto>(sql);
   }
   /// <summary>
   /// Returns the code of one TarafH row with no ordering applied, or 0 on an empty table.
   /// </summary>
   public async Task<long> GetFirst() {
      string sql = $"SELECT TOP(1) Code FROM TarafH";
      return await this._connectionContext.QueryFirstOrDefaultAsync<long>(sql);
   }
   /// <summary>
   /// Loads one correspondent by exact MobileNo; MobileNo2 is not checked. It returns GetSql's
   /// columns except the balances, RemainMaxDebit and the image, with no access or module filters,
   /// and returns null when nothing matches.
   /// </summary>
   public async Task<CorrespondentsDto> GetByMobileNoAsync(string mobile) {
      var sql = $@"   SELECT 
   ClubGroupName = ISNULL(Gp.GroupName, N'{_translate.GetValue("فاقد گروه")}' ),
   Name = Th.FullNameFamil,
   Th.Code,
   LastName = Th.Famil,
   FirstName = Th.Name,
   NationalCode = Th.CodeMelli,
   PostalCode = Th.CodePosti,
   EconomicCode = Th.CodeEgtesadi,
   Email = Th.Email,
   Tel = Th.TelPhone,
   Tel2 = Th.TelPhoneZarori,
   Tel3 = Th.Tel3,
   Address = Th.Address,
   MobileNo = Th.MobileNo,
   MobileNo2 = Th.MobileNo2,
   AccessPrice1 = HasPriceList1,
   AccessPrice2 = HasPriceList2,
   AccessPrice3 = HasPriceList3,
   AccessPrice4 = HasPriceList4,
   AccessPrice5 = HasPriceList5,
   AccessPrice6 = HasPriceList6,
   IsPrivate = CASE WHEN ISNULL(Th.IsHaghighi,0) > 1 THEN 0 END,
   Type = Th.IsHaghighi,
   IsCustomer,
   IsPersonnel = IsPersonel,
   IsSupplier,
   IsMarketer = IsSeller,
   Summary = Th.Tozihat,
   DetailAccountId = Tz.ID,
   DetailAccountCode = Th.Hesab_no,
   DetailAccountName = Tz.Name,
   DetailAccountCurrencyCode = Tz.CodeArz,
   DetailAccountCurrencyName = Az.Name,
   DetailAccountCurrencyDecimalCount = Az.DecimalCount,
   GroupCode = Th.CodeGrp,
   GroupName = Hg.Name,
   DetailAccountGroupCode = Th.moain_no,
   DetailAccountGroupName = Mo.Name,
   CityName = Sh.Shahr,
   CityCode,
   ProvinceCode = LEFT(CityCode,2),
   ProvinceName = Sh.Ostan,
   BankAccountNumber = Th.ShomareHesab,
   MaxDebit = EtebarBD,
   BirthDate,
   HasPicThumb = CASE WHEN PicThumb IS NULL OR DATALENGTH(PicThumb) = 0 THEN 0 ELSE 1 END,
   TypeName = 
       CASE 
           WHEN IsHaghighi = 1 THEN N'{_translate.GetValue("حقیقی")}' 
           WHEN IsHaghighi = 0 THEN N'{_translate.GetValue("حقوقی")}' 
           WHEN IsHaghighi = 2 THEN N'{_translate.GetValue("مشارکت مدنی")}' 
           WHEN IsHaghighi = 3 THEN N'{_translate.GetValue("اتباع غیر ایرانی")}' 
           WHEN IsHaghighi = 4 THEN N'{_translate.GetValue("حقیقی غیر ایرانی")}' 
           WHEN IsHaghighi = 5 THEN N'{_translate.GetValue("حقوقی غیر ایرانی")}' 
           ELSE N'{_translate.Legal}' 
       END,
   RegDateLocal = Date_,
   Th.IsActive,
   CountryCode,
   CountryName = Cn.Name,
   Th.ZoneCode,
   Th.Lat,
   Th.Lng,
   IsAudience = CASE WHEN ISNULL(ContactType,1) = 2 THEN 1 ELSE 0 END
FROM TarafHV Th WITH(NOLOCK)
LEFT JOIN (
    SELECT 
        cgh.UserCode,
        cgh.ClubGroupId,
        cgh.StartDate,
        cgh.EndDate
    FROM Club_CustomerGroupHistory cgh
    WHERE cgh.EndDate IS NULL
        AND cgh.Id IN (
            SELECT TOP 1 Id
            FROM Club_CustomerGroupHistory sub
            WHERE sub.UserCode = cgh.UserCode
                AND sub.EndDate IS NULL
            ORDER BY sub.Id DESC
        )
) AS Cgh ON Cgh.UserCode = Th.Code
LEFT JOIN Club_Group Gp ON Gp.Id = Cgh.ClubGroupId 
LEFT JOIN Th_TarafHGroups Hg ON Hg.Code = Th.CodeGrp 
LEFT JOIN TblTafzili Tz WITH(NOLOCK) ON Tz.Code = Th.Hesab_No 
LEFT JOIN HS_Arzha Az ON Az.Code = Tz.CodeArz 
LEFT JOIN Tblmoain Mo WITH(NOLOCK) ON Mo.Code = Th.Moain_No
LEFT JOIN ValtelixPlusExtDbApp..Gn_Shahr Sh ON Sh.ShahrCode = Th.CityCode 
LEFT JOIN ValtelixPlusExtDbApp..TaxCountry Cn ON Cn.Code = Th.CountryCode 
WHERE Th.MobileNo =@MobileNo";
      return await this._connectionContext.QueryFirstOrDefaultAsync< CorrespondentsDto>(sql, new { MobileNo = mobile});
   }
}
