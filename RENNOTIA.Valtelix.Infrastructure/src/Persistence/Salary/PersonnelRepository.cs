/*
 * Reads and writes personnel records in the Ed_Personel table through Dapper, joining TarafHV for
 * the name, national code and contact fields. Writes bind the entity's properties by name, so each
 * SQL parameter must match a Personnel property (for example @PersonnelNumber fills
 * CodeMoadelPer). Reads give each column the name of a DTO property, so Dapper can fill
 * PersonnelDto and the other result types by name. List queries build a raw SELECT and pass it
 * with filter, sort and page number to the inherited GetAllAsync. The Is…ExistsAsync checks count
 * matching rows and can leave out the record being edited.
 */
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Salary;
using RENNOTIA.Valtelix.Application.DTOs.Salary.Personnel;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Salary;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.Salary;
/// <summary>
/// The primary-constructor argument goes to GenericRepository, which supplies the
/// _connectionContext used by every method here.
/// </summary>
internal sealed class PersonnelRepository(IConnectionContext connectionContext) 
    : GenericRepository(connectionContext)
    , IPersonnelRepository
{
    /// <summary>
    /// Code comes from the entity and is not generated here. DynamicParameters(entity) turns the
    /// entity's public properties into named parameters.
    /// </summary>
    public async Task InsertAsync(Personnel entity)
    {
        var sql = "INSERT INTO Ed_Personel(\r\n   Code,\r\n   CodeMoadelPer,\r\n   RegDate,\r\n   FtName,\r\n   Description,\r\n   InsureNo,\r\n   MaridState,\r\n   Sexuality,\r\n   EmployeeState,\r\n   BirthPlace,\r\n   PassRegPlace,\r\n   PassNo,\r\n   StartDate,\r\n   EndDate,\r\n   AccountNo,\r\n   CodeBank,\r\n   DocumentNo,\r\n   IncludeInTaxDisk)\r\nVALUES (\r\n   @Code,\r\n   @PersonnelNumber,\r\n   @RegDateLocal,\r\n   @FatherName,\r\n   @Summary,\r\n   @InsuranceNumber,\r\n   @MaritalStatus,\r\n   @Gender,\r\n   @Status,\r\n   @BirthPlace,\r\n   @BirthCertificatePlace,\r\n   @BirthCertificateNumber,\r\n   @StartDateLocal,\r\n   @EndDateLocal,\r\n   @AccountNumber,\r\n   @BankCode,\r\n   @EquivalentCode,\r\n   @IncludeInTaxDisk)";

        await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity));
    }

    /// <summary>
    /// Code is used only in the WHERE clause and RegDate is not in the SET list, so both keep their
    /// inserted values. The affected-row count is discarded, so an unknown Code changes nothing and
    /// raises no error here.
    /// </summary>
    public async Task UpdateAsync(Personnel entity)
    {
        var sql = "UPDATE Ed_Personel\r\n   SET CodeMoadelPer = @PersonnelNumber\r\n      ,FtName = @FatherName\r\n      ,Description = @Summary\r\n      ,InsureNo = @InsuranceNumber\r\n      ,MaridState = @MaritalStatus\r\n      ,Sexuality = @Gender\r\n      ,EmployeeState = @Status\r\n      ,BirthPlace = @BirthPlace\r\n      ,PassRegPlace = @BirthCertificatePlace\r\n      ,PassNo = @BirthCertificateNumber\r\n      ,StartDate = @StartDateLocal\r\n      ,EndDate = @EndDateLocal\r\n      ,AccountNo = @AccountNumber\r\n      ,CodeBank = @BankCode\r\n      ,DocumentNo = @EquivalentCode\r\n      ,IncludeInTaxDisk = @IncludeInTaxDisk\r\n WHERE Code = @Code";

        await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity));
    }

    public async Task DeleteAsync(long code)
    {
        // The long code is formatted straight into the SQL text, so no parameter object is passed.
        var sql = $"DELETE FROM Ed_Personel WHERE Code = {code}";
        await _connectionContext.ExecuteAsync(sql);
    }

    /// <summary>
    /// GetSql(code) adds "AND P.Code=code". QueryFirstOrDefault gives null when no row matches,
    /// including a personnel row that has no matching TarafHV row, because the join is INNER.
    /// </summary>
    public async Task<PersonnelDto?> GetAsync(long code)
    {
        var sql = GetSql(code);
        return await _connectionContext.QueryFirstOrDefaultAsync<PersonnelDto>(sql);
    }

    /// <summary>
    /// pageNo defaults to -1 here but to 1 in the item lookups. The base method takes its arguments
    /// in the order filter, pageNo, sort, so they are reordered here.
    /// </summary>
    public async Task<ResultSet<PersonnelDto>> GetAllAsync(string? filter = null, string? sort = null
        , int pageNo = -1)
    {
        var sql = GetSql();

        return await base.GetAllAsync<PersonnelDto>(sql, filter, pageNo, sort, null, null);
    }

    /// <summary>
    /// Lookup list for selection controls. The search text is matched against Code and Name, and
    /// the sort is built from selectedCode and Name. The column list "Code,Name" limits the result
    /// to CodeNameModel.
    /// </summary>
    public async Task<ResultSet<CodeNameModel>> GetItemsAsync(string? search = null, string? selectedCode = null
        , int pageNo = 1)
    {
        var sort = GetSortCombo(selectedCode, "Name");
        var filter = GetFilterCombo(search, "Code", "Name");

        var sql = GetSql();

        return await base.GetAllAsync<CodeNameModel>(sql, filter, pageNo, sort, "Code,Name", null);
    }

    /// <summary>
    /// Builds one row per wage receipt on summary form summaryFormCode, and only for personnel
    /// whose IncludeInTaxDisk is 1 (NULL counts as 0). Each code column gets its Persian label from
    /// a CASE block, and unmatched codes give an empty string. InsuranceTypeName and InsuranceName
    /// use the same CASE. Because Education and TypesRuling are joined with INNER JOIN, a ruling
    /// without a match in either table drops the row. The position is LEFT joined, so it can be
    /// null. TaxCode falls back to 2 and CountryCode falls back to 103.
    /// </summary>
    public async Task<ResultSet<PersonnelTaxDiskDto>> GetAllInTaxDiskFormatAsync(long summaryFormCode, string? filter = null, string? sort = null, int pageNo = -1)
    {
        // StartDate and EndDate are returned only when their month equals the summary month. A
        // value 'YYYY/MM/DD' is stripped to 'YYYYMMDD', and its first six characters 'YYYYMM' are
        // compared with Sd.YearMonth. Otherwise the result is an empty string.
        var sql = $"SELECT Nationality = 1,\r\n   NationalCode = T.CodeMelli,\r\n   FirstName = t.Name,\r\n   LastName = t.Famil,\r\n   FatherName = P.FtName,\r\n   BirthDate = REPLACE(T.BirthDate,'/',''),\r\n   BirthCertificateNumber = P.PassNo,\r\n   P.BirthPlace,\r\n   EducationTypeTaxEquivalentCode = ISNULL(Ed.TaxCode,2),\r\n   EducationTypeName = Ed.Name,\r\n   wru.InsuranceType,\r\n   InsuranceTypeName = CASE \r\n       WHEN wru.InsuranceType = 1 THEN N'خدمات درمانی'\r\n       WHEN wru.InsuranceType = 2 THEN N'تامین اجتماعی'\r\n       WHEN wru.InsuranceType = 3 THEN N'بیمه سلامت'\r\n       WHEN wru.InsuranceType = 4 THEN N'سایر'\r\n       WHEN wru.InsuranceType = 5 THEN N'ندارد'\r\n       ELSE '' END,\r\n   InsuranceNumber = P.InsureNo,\r\n   InsuranceName = CASE \r\n       WHEN wru.InsuranceType = 1 THEN N'خدمات درمانی'\r\n       WHEN wru.InsuranceType = 2 THEN N'تامین اجتماعی'\r\n       WHEN wru.InsuranceType = 3 THEN N'بیمه سلامت'\r\n       WHEN wru.InsuranceType = 4 THEN N'سایر'\r\n       WHEN wru.InsuranceType = 5 THEN N'ندارد'\r\n       ELSE '' END,\r\n   ExemptionTypeCode = wru.ExemptionTypeCode,\r\n   ExemptionTypeName = CASE \r\n       WHEN wru.ExemptionTypeCode = 1 THEN N'عدم معافیت'\r\n       WHEN wru.ExemptionTypeCode = 2 THEN N'جانبازان انقلاب اسلامی و جنگ تحمیلی'\r\n       WHEN wru.ExemptionTypeCode = 3 THEN N'فرزندان شاهد'\r\n       WHEN wru.ExemptionTypeCode = 4 THEN N'آزادگان'\r\n       WHEN wru.ExemptionTypeCode = 5 THEN N'پرسنل نیروهای مسلح جمهوری اسلامی ایران اعم از نظامی و انتظامی'\r\n       WHEN wru.ExemptionTypeCode = 6 THEN N'کارشناس خارجی موضوع بند 3 ماده 91 ق.م.م'\r\n       WHEN wru.ExemptionTypeCode = 7 THEN N'اجتناب از اخذ مالیات مضاعف موضوع بندهای 1و2و4 ماده 91 ق.م.م'\r\n       WHEN wru.ExemptionTypeCode = 8 THEN N'مشمولین قانون استخدامی وزارت اطلاعات'\r\n       WHEN wru.ExemptionTypeCode = 9 THEN N'رزمندگان با حداقل 12 ماه حضور در جبهه'\r\n       WHEN wru.ExemptionTypeCode = 10 THEN N'مشمولین ماده 25 قانون حمایت از حقوق معلولان'\r\n       ELSE '' END,\r\n   CitizenshipCountryCode = ISNULL(T.CountryCode,103),\r\n   ResidenceCountryCode = 103,\r\n   PostalCode = T.CodePosti,\r\n   t.Address,\r\n   CategoryCode = wru.CategoryCode,\r\n   CategoryName = CASE \r\n       WHEN wru.CategoryCode = 1 THEN N'آموزش و فرهنگی'\r\n       WHEN wru.CategoryCode = 2 THEN N'اداری و مالی'\r\n       WHEN wru.CategoryCode = 3 THEN N'اعضای هیئت علمی دانشگاه ها و سایر موسسات آموزش عالی'\r\n       WHEN wru.CategoryCode = 4 THEN N'امور اجتماعی'\r\n       WHEN wru.CategoryCode = 5 THEN N'انبارداری'\r\n       WHEN wru.CategoryCode = 6 THEN N'بازاریابی و فروش'\r\n       WHEN wru.CategoryCode = 7 THEN N'بهداشت و درمان'\r\n       WHEN wru.CategoryCode = 8 THEN N'تحقیقات'\r\n       WHEN wru.CategoryCode = 9 THEN N'ترابری'\r\n       WHEN wru.CategoryCode = 10 THEN N'تولیدی'\r\n       WHEN wru.CategoryCode = 11 THEN N'حراست و نگهبانی'\r\n       WHEN wru.CategoryCode = 12 THEN N'خدمات'\r\n       WHEN wru.CategoryCode = 13 THEN N'سایر'\r\n       WHEN wru.CategoryCode = 14 THEN N'فناوری اطلاعات'\r\n       WHEN wru.CategoryCode = 15 THEN N'فنی و مهندسی'\r\n       WHEN wru.CategoryCode = 16 THEN N'قضات'\r\n       WHEN wru.CategoryCode = 17 THEN N'کارگری'\r\n       WHEN wru.CategoryCode = 18 THEN N'کشاورزی و محیط زیست'\r\n       WHEN wru.CategoryCode = 19 THEN N'کنترل کیفی'\r\n       ELSE '' END,\r\n   OrganizationalPositionName = Op.Name,\r\n   EmploymentTypeCode = wru.CodeTypeRuling,\r\n   EmploymentTypeName = Rt.Description,\r\n   StartDate = CASE WHEN SUBSTRING(REPLACE(wru.ActiveDate,'/',''),1,6) =  Sd.YearMonth THEN REPLACE(wru.ActiveDate,'/','') ELSE '' END,\r\n   EndDate = CASE WHEN SUBSTRING(REPLACE(wru.FinishDate,'/',''),1,6) =  Sd.YearMonth THEN REPLACE(wru.FinishDate,'/','') ELSE '' END,\r\n   RetirementDate = null\r\nFROM V_Hd_WageRecipt as Wr\r\nINNER JOIN [dbo].[TarafHV] as t on wr.CodePersonel = t.code\r\nINNER JOIN Hd_WageRuling as wru on wr.RulingCode = wru.Code\r\nINNER JOIN Ed_Personel as p on p.Code = wr.CodePersonel\r\nINNER JOIN HD_Education Ed ON Ed.Code = wru.Education\r\nINNER JOIN Hd_TypesRuling Rt ON Rt.Code = wru.CodeTypeRuling\r\nINNER JOIN Hd_SummeryDetail D ON D.CodeRecipt = Wr.Code\r\nINNER JOIN Hd_Summery Sd ON Sd.Code = D.CodeSummery\r\nLEFT JOIN HD_OrganizationalPosition as Op on Op.Code = wru.Position\r\nWHERE 1=1\r\n   AND D.CodeSummery = {summaryFormCode}\r\n   AND ISNULL(P.IncludeInTaxDisk,0) = 1";

        // The caller's filter and sort are applied to this SELECT, so they must use its aliased
        // column names.
        return await base.GetAllAsync<PersonnelTaxDiskDto>(sql, filter, pageNo, sort, null, null);
    }

    /// <summary>
    /// Returns each personnel with one wage ruling that covers yearMonth. The ruling must start in
    /// or before that month and end in or after it, or have no FinishDate, because a NULL finish is
    /// replaced by yearMonth itself.
    /// </summary>
    public async Task<ResultSet<PersonnelItemDto>> GetItemsWithWageRulingAsync(int yearMonth
        , long? personnelCode = null
        , long? workshopCode = null, long? serviceLocationCode = null, long? treatyRowCode = null
        , string? search = null
        , string? selectedCode = null
        , int pageNo = 1)
    {
        var sort = GetSortCombo(selectedCode, "Name");
        var filter = GetFilterCombo(search, "Code", "Name");

        // RANK orders each person's rulings by ActiveDate, then Code, both descending, and RankA =
        // 1 keeps the latest. The optional filters are added only when a value is given. They are
        // inside the subquery, so the ranking happens among the rulings that pass them.
        var sql = $"SELECT * FROM (\r\n   SELECT RankA = RANK() OVER(PARTITION BY W.CodePersonel ORDER BY W.ActiveDate DESC, W.Code DESC)\r\n         ,Code = P.Code\r\n         ,EquivalentCode = DocumentNo\r\n         ,Name = T.FullNameFamil\r\n         ,WageRulingCode = W.Code\r\n         ,StartDateLocal = P.StartDate\r\n     FROM Ed_Personel P\r\n    INNER JOIN TarafHV T ON P.Code = T.Code\r\n    INNER JOIN Hd_WageRuling W ON P.Code = W.CodePersonel\r\n    WHERE 1=1\r\n      AND SUBSTRING(REPLACE(W.ActiveDate,'/',''),1,6) <= {yearMonth}\r\n      AND CASE \r\n           WHEN NOT W.FinishDate IS NULL THEN SUBSTRING(REPLACE(W.FinishDate,'/',''),1,6) \r\n           ELSE {yearMonth}\r\n          END >= {yearMonth}\r\n      {(personnelCode.HasValue ? $"AND P.Code={personnelCode}" : "")}\r\n      {(workshopCode.HasValue ? $"AND W.Workshop={workshopCode}" : "")}\r\n      {(serviceLocationCode.HasValue ? $"AND W.CostCenter={serviceLocationCode}" : "")}\r\n      {(treatyRowCode.HasValue ? $"AND W.TreatyRowCode={treatyRowCode}" : "")}\r\n) T\r\nWHERE RankA = 1";

        // Unlike the other list calls, no column list or trailing arguments are passed.
        return await base.GetAllAsync<PersonnelItemDto>(sql, filter, pageNo, sort);
    }

    /// <summary>
    /// When personnelCode is given, that record is excluded, so an update does not collide with its
    /// own insurance number. PersonnelCode is always sent but is used only when the clause is
    /// added.
    /// </summary>
    public async Task<bool> IsInsuranceNumberExistsAsync(string insuranceNumber, long? personnelCode = null)
    {
        string sql = "SELECT COUNT(*) \r\n  FROM Ed_Personel \r\n WHERE InsureNo = @InsuranceNumber\r\n " + (personnelCode.HasValue ? "AND Code <> @PersonnelCode" : "") + "";
        var result = await _connectionContext.ExecuteScalarAsync<long>(sql, new { InsuranceNumber = insuranceNumber, PersonnelCode = personnelCode });
        return result > 0;
    }

    /// <summary>
    /// Same pattern as the insurance check, applied to DocumentNo, which is exposed elsewhere as
    /// EquivalentCode.
    /// </summary>
    public async Task<bool> IsEquivalentCodeExistsAsync(string equivalentCode, long? personnelCode = null)
    {
        string sql = "SELECT COUNT(*) \r\n  FROM Ed_Personel \r\n WHERE DocumentNo = @EquivalentCode\r\n " + (personnelCode.HasValue ? "AND Code <> @PersonnelCode" : "") + "";
        var result = await _connectionContext.ExecuteScalarAsync<long>(sql, new { EquivalentCode = equivalentCode, PersonnelCode = personnelCode });
        return result > 0;
    }

    /// <summary>
    /// Same pattern again, for CodeMoadelPer, which is exposed as PersonnelNumber.
    /// </summary>
    public async Task<bool> IsPersonnelNumberExistsAsync(string personnelNumber, long? personnelCode = null)
    {
        string sql = "SELECT COUNT(*) \r\n  FROM Ed_Personel \r\n WHERE CodeMoadelPer = @PersonnelNumber\r\n " + (personnelCode.HasValue ? "AND Code <> @PersonnelCode" : "") + "";
        var result = await _connectionContext.ExecuteScalarAsync<long>(sql, new { PersonnelNumber = personnelNumber, PersonnelCode = personnelCode });
        return result > 0;
    }

    /// <summary>
    /// True when a personnel row has this code. GetSql maps CorrespondentCode to P.Code, so the two
    /// values are the same key.
    /// </summary>
    public async Task<bool> HasLinkCorrespondentAsync(long correspondentCode)
    {
        var sql = $"SELECT COUNT(*) FROM ED_Personel WHERE Code = {correspondentCode}";

        var result = await _connectionContext.ExecuteScalarAsync<long>(sql);
        return result > 0;
    }

    /// <summary>
    /// Shared SELECT for GetAsync and the list methods. Columns are aliased to PersonnelDto
    /// property names. IncludeInTaxDisk is turned from NULL to 0. GenderName gives a label for
    /// Sexuality 1 or 2 and an empty string for anything else. "WHERE 1=1" lets the optional "AND
    /// P.Code=…" be appended without any extra check.
    /// </summary>
    private string GetSql(long? code = null)
    {
        return "SELECT Code = P.Code,\r\n   CorrespondentCode = P.Code,\r\n   EquivalentCode = DocumentNo,\r\n   AccountNumber = AccountNo,\r\n   Status = EmployeeState,\r\n\tFatherName = FtName,\r\n\tInsuranceNumber = InsureNo,\r\n   StartDateLocal = StartDate,\r\n   EndDateLocal = EndDate,\r\n   RegDateLocal = RegDate,\r\n\tBirthPlace,\r\n\tBirthCertificatePlace = PassRegPlace,\r\n\tBirthCertificateNumber = P.PassNo,\r\n\tMaritalStatus = P.MaridState,\r\n   PersonnelNumber = CodeMoadelPer,\r\n\tGender = Sexuality,\r\n   GenderName = CASE\r\n       WHEN Sexuality = 1 THEN N'خانم' \r\n       WHEN Sexuality = 2 THEN N'آقا'\r\n       ELSE '' \r\n       END,\r\n\tSummary = P.Description,\r\n   BankCode = P.CodeBank,\r\n   NationalCode = H.CodeMelli,\r\n   BirthDateLocal = H.BirthDate,\r\n   MobileNo,\r\n   Tel = TelPhone,\r\n   Email,\r\n   PostalCode = CodePosti,\r\n   Name = H.FullNameFamil,\r\n   FirstName = H.Name,\r\n   LastName = h.Famil,\r\n   IncludeInTaxDisk = ISNULL(IncludeInTaxDisk,0)\r\nFROM Ed_Personel P\r\nINNER JOIN TarafHV H ON H.Code = P.Code\r\nWHERE 1=1\r\n" + (code.HasValue ? $"AND P.Code={code}" : "");
    }
}
