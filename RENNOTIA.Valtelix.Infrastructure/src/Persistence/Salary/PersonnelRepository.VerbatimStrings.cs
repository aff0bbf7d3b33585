/*
 * Reads and writes personnel rows in Ed_Personel through Dapper calls on the shared connection
 * context. Insert and update bind Personnel properties to SQL parameters by name. Reads use one
 * SELECT from GetSql, which joins TarafHV and renames columns to DTO property names; the inherited
 * GetAllAsync then applies filter, sort and paging. Three uniqueness checks count matching rows
 * and can leave out the record being edited. Two wage-ruling queries build tax-disk rows for a
 * summary form and pick each person's current ruling for a year-month.
 */
using System.Threading.Tasks;
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Salary;
using RENNOTIA.Valtelix.Application.DTOs.Salary.Personnel;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Salary;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.Salary;

/// <summary>
/// The connection context from the primary constructor is handed to GenericRepository, and every
/// method here reaches the database through the inherited _connectionContext.
/// </summary>
internal sealed class PersonnelRepository(IConnectionContext connectionContext) : GenericRepository(connectionContext), IPersonnelRepository
{
    public async Task InsertAsync(Personnel entity)
    {

        // Dapper matches each @name to a Personnel property, so renamed parameters such as
        // @PersonnelNumber for CodeMoadelPer, or @RegDateLocal for RegDate, only bind if the
        // entity has a property with that exact name. Code is inserted as given; this statement
        // does not generate it.
        const string sql = @"INSERT INTO Ed_Personel(
   Code,
   CodeMoadelPer,
   RegDate,
   FtName,
   Description,
   InsureNo,
   MaridState,
   Sexuality,
   EmployeeState,
   BirthPlace,
   PassRegPlace,
   PassNo,
   StartDate,
   EndDate,
   AccountNo,
   CodeBank,
   DocumentNo,
   IncludeInTaxDisk)
VALUES (
   @Code,
   @PersonnelNumber,
   @RegDateLocal,
   @FatherName,
   @Summary,
   @InsuranceNumber,
   @MaritalStatus,
   @Gender,
   @Status,
   @BirthPlace,
   @BirthCertificatePlace,
   @BirthCertificateNumber,
   @StartDateLocal,
   @EndDateLocal,
   @AccountNumber,
   @BankCode,
   @EquivalentCode,
   @IncludeInTaxDisk)";

        // Building DynamicParameters from the entity turns its public properties into parameters,
        // so fields the SQL does not reference are passed but ignored.
        await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity));
    }

    public async Task UpdateAsync(Personnel entity)
    {
        // Code is used only in the WHERE clause, and RegDate is not in the SET list, so both keep
        // the values written at insert.
        const string sql = @"UPDATE Ed_Personel
   SET CodeMoadelPer = @PersonnelNumber
      ,FtName = @FatherName
      ,Description = @Summary
      ,InsureNo = @InsuranceNumber
      ,MaridState = @MaritalStatus
      ,Sexuality = @Gender
      ,EmployeeState = @Status
      ,BirthPlace = @BirthPlace
      ,PassRegPlace = @BirthCertificatePlace
      ,PassNo = @BirthCertificateNumber
      ,StartDate = @StartDateLocal
      ,EndDate = @EndDateLocal
      ,AccountNo = @AccountNumber
      ,CodeBank = @BankCode
      ,DocumentNo = @EquivalentCode
      ,IncludeInTaxDisk = @IncludeInTaxDisk
 WHERE Code = @Code";

        await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity));
    }

    public async Task DeleteAsync(long code)
    {
        // The long code is placed straight into the SQL text as a numeric literal, so no parameter
        // object is passed to ExecuteAsync.
        var sql = $"DELETE FROM Ed_Personel WHERE Code = {code}";
        await _connectionContext.ExecuteAsync(sql);
    }

    public async Task<PersonnelDto?> GetAsync(long code)
    {
        // Passing the code makes GetSql append an extra P.Code condition. QueryFirstOrDefaultAsync
        // then gives null when no row matches.
        var sql = GetSql(code);

        return await _connectionContext
           .QueryFirstOrDefaultAsync<PersonnelDto>(sql);
    }

    public async Task<ResultSet<PersonnelDto>> GetAllAsync(string? filter = null, string? sort = null, int pageNo = -1)
    {
        // Without a code, GetSql selects every personnel row. Filter, sort and pageNo go unchanged
        // to the base GetAllAsync.
        var sql = GetSql();

        return await base
            .GetAllAsync<PersonnelDto>(sql, filter, pageNo, sort);
    }

    public async Task<ResultSet<CodeNameModel>> GetItemsAsync(string? search = null, string? selectedCode = null, int pageNo = 1)
    {
        // Sort and filter fragments come from the base helpers over the Name and Code columns. The
        // last argument of the call below lists only Code and Name, which match the two fields of
        // CodeNameModel.
        var sort = GetSortCombo(selectedCode, "Name", "Code");

        var filter = GetFilterCombo(search, "Code", "Name" );

        var sql = GetSql();

        return await base
            .GetAllAsync<CodeNameModel>(sql, filter, pageNo, sort, "Code,Name");
    }

    public async Task<ResultSet<PersonnelTaxDiskDto>> GetAllInTaxDiskFormatAsync(long summaryFormCode, string? filter = null, string? sort = null, int pageNo = -1)
    {
        // Each row is one wage receipt in the given summary form, joined to the person, the
        // ruling, education, ruling type and the summary header. Only personnel whose
        // IncludeInTaxDisk is 1 are kept, and null counts as 0. Every join except position is
        // INNER, so a receipt with no matching education or ruling type drops out, while a missing
        // position only leaves its name null. Unknown type, exemption or category codes map to an
        // empty string. Education tax code defaults to 2 and citizenship to 103 when null.
        var sql = @$"SELECT Nationality = 1,
   NationalCode = T.CodeMelli,
   FirstName = t.Name,
   LastName = t.Famil,
   FatherName = P.FtName,
   BirthDate = REPLACE(T.BirthDate,'/',''),
   BirthCertificateNumber = P.PassNo,
   P.BirthPlace,
   EducationTypeTaxEquivalentCode = ISNULL(Ed.TaxCode,2),
   EducationTypeName = Ed.Name,
   wru.InsuranceType,
   InsuranceTypeName = CASE 
       WHEN wru.InsuranceType = 1 THEN N'خدمات درمانی'
       WHEN wru.InsuranceType = 2 THEN N'تامین اجتماعی'
       WHEN wru.InsuranceType = 3 THEN N'بیمه سلامت'
       WHEN wru.InsuranceType = 4 THEN N'سایر'
       WHEN wru.InsuranceType = 5 THEN N'ندارد'
       ELSE '' END,
   InsuranceNumber = P.InsureNo,
   InsuranceName = CASE 
       WHEN wru.InsuranceType = 1 THEN N'خدمات درمانی'
       WHEN wru.InsuranceType = 2 THEN N'تامین اجتماعی'
       WHEN wru.InsuranceType = 3 THEN N'بیمه سلامت'
       WHEN wru.InsuranceType = 4 THEN N'سایر'
       WHEN wru.InsuranceType = 5 THEN N'ندارد'
       ELSE '' END,
   ExemptionTypeCode = wru.ExemptionTypeCode,
   ExemptionTypeName = CASE 
       WHEN wru.ExemptionTypeCode = 1 THEN N'عدم معافیت'
       WHEN wru.ExemptionTypeCode = 2 THEN N'جانبازان انقلاب اسلامی و جنگ تحمیلی'
       WHEN wru.ExemptionTypeCode = 3 THEN N'فرزندان شاهد'
       WHEN wru.ExemptionTypeCode = 4 THEN N'آزادگان'
       WHEN wru.ExemptionTypeCode = 5 THEN N'پرسنل نیروهای مسلح جمهوری اسلامی ایران اعم از نظامی و انتظامی'
       WHEN wru.ExemptionTypeCode = 6 THEN N'کارشناس خارجی موضوع بند 3 ماده 91 ق.م.م'
       WHEN wru.ExemptionTypeCode = 7 THEN N'اجتناب از اخذ مالیات مضاعف موضوع بندهای 1و2و4 ماده 91 ق.م.م'
       WHEN wru.ExemptionTypeCode = 8 THEN N'مشمولین قانون استخدامی وزارت اطلاعات'
       WHEN wru.ExemptionTypeCode = 9 THEN N'رزمندگان با حداقل 12 ماه حضور در جبهه'
       WHEN wru.ExemptionTypeCode = 10 THEN N'مشمولین ماده 25 قانون حمایت از حقوق معلولان'
       ELSE '' END,
   CitizenshipCountryCode = ISNULL(T.CountryCode,103),
   ResidenceCountryCode = 103,
   PostalCode = T.CodePosti,
   t.Address,
   CategoryCode = wru.CategoryCode,
   CategoryName = CASE 
       WHEN wru.CategoryCode = 1 THEN N'آموزش و فرهنگی'
       WHEN wru.CategoryCode = 2 THEN N'اداری و مالی'
       WHEN wru.CategoryCode = 3 THEN N'اعضای هیئت علمی دانشگاه ها و سایر موسسات آموزش عالی'
       WHEN wru.CategoryCode = 4 THEN N'امور اجتماعی'
       WHEN wru.CategoryCode = 5 THEN N'انبارداری'
       WHEN wru.CategoryCode = 6 THEN N'بازاریابی و فروش'
       WHEN wru.CategoryCode = 7 THEN N'بهداشت و درمان'
       WHEN wru.CategoryCode = 8 THEN N'تحقیقات'
       WHEN wru.CategoryCode = 9 THEN N'ترابری'
       WHEN wru.CategoryCode = 10 THEN N'تولیدی'
       WHEN wru.CategoryCode = 11 THEN N'حراست و نگهبانی'
       WHEN wru.CategoryCode = 12 THEN N'خدمات'
       WHEN wru.CategoryCode = 13 THEN N'سایر'
       WHEN wru.CategoryCode = 14 THEN N'فناوری اطلاعات'
       WHEN wru.CategoryCode = 15 THEN N'فنی و مهندسی'
       WHEN wru.CategoryCode = 16 THEN N'قضات'
       WHEN wru.CategoryCode = 17 THEN N'کارگری'
       WHEN wru.CategoryCode = 18 THEN N'کشاورزی و محیط زیست'
       WHEN wru.CategoryCode = 19 THEN N'کنترل کیفی'
       ELSE '' END,
   OrganizationalPositionName = Op.Name,
   EmploymentTypeCode = wru.CodeTypeRuling,
   EmploymentTypeName = Rt.Description,
   StartDate = CASE WHEN SUBSTRING(REPLACE(wru.ActiveDate,'/',''),1,6) =  Sd.YearMonth THEN REPLACE(wru.ActiveDate,'/','') ELSE '' END,
   EndDate = CASE WHEN SUBSTRING(REPLACE(wru.FinishDate,'/',''),1,6) =  Sd.YearMonth THEN REPLACE(wru.FinishDate,'/','') ELSE '' END,
   RetirementDate = null
FROM V_Hd_WageRecipt as Wr
INNER JOIN [dbo].[TarafHV] as t on wr.CodePersonel = t.code
INNER JOIN Hd_WageRuling as wru on wr.RulingCode = wru.Code
INNER JOIN Ed_Personel as p on p.Code = wr.CodePersonel
INNER JOIN HD_Education Ed ON Ed.Code = wru.Education
INNER JOIN Hd_TypesRuling Rt ON Rt.Code = wru.CodeTypeRuling
INNER JOIN Hd_SummeryDetail D ON D.CodeRecipt = Wr.Code
INNER JOIN Hd_Summery Sd ON Sd.Code = D.CodeSummery
LEFT JOIN HD_OrganizationalPosition as Op on Op.Code = wru.Position
WHERE 1=1
   AND D.CodeSummery = {summaryFormCode}
   AND ISNULL(P.IncludeInTaxDisk,0) = 1";

        // REPLACE strips slashes from dates, so 'YYYY/MM/DD' becomes 'YYYYMMDD'. StartDate and
        // EndDate are filled only when the first six digits match the summary's YearMonth;
        // otherwise they are empty strings.
        return await base
            .GetAllAsync<PersonnelTaxDiskDto>(sql, filter, pageNo, sort);
    }

    public async Task<ResultSet<PersonnelItemDto>> GetItemsWithWageRulingAsync(int yearMonth, long? personnelCode = null, long? workshopCode = null, long? serviceLocationCode = null, long? treatyRowCode = null, string? search = null, string? selectedCode = null, int pageNo = 1)
    {
        var sort = GetSortCombo(selectedCode, "Name", "Code");

        var filter = GetFilterCombo(search, "Code", "Name"); 

        // The inner query keeps rulings active in yearMonth. A ruling qualifies when its
        // ActiveDate, with slashes removed and cut to six digits, is at most yearMonth, and its
        // FinishDate cut the same way is at least yearMonth; a null FinishDate is replaced by
        // yearMonth itself, which makes the ruling open-ended. RANK numbers each person's rulings
        // by latest ActiveDate, then highest Code, and the outer query keeps RankA = 1. Each
        // optional code adds its AND clause only when it has a value.
        var sql = $@"SELECT * FROM (
   SELECT RankA = RANK() OVER(PARTITION BY W.CodePersonel ORDER BY W.ActiveDate DESC, W.Code DESC)
         ,Code = P.Code
         ,EquivalentCode = DocumentNo
         ,Name = T.FullNameFamil
         ,WageRulingCode = W.Code
         ,StartDateLocal = P.StartDate
     FROM Ed_Personel P
    INNER JOIN TarafHV T ON P.Code = T.Code
    INNER JOIN Hd_WageRuling W ON P.Code = W.CodePersonel
    WHERE 1=1
      AND SUBSTRING(REPLACE(W.ActiveDate,'/',''),1,6) <= {yearMonth}
      AND CASE 
           WHEN NOT W.FinishDate IS NULL THEN SUBSTRING(REPLACE(W.FinishDate,'/',''),1,6) 
           ELSE {yearMonth}
          END >= {yearMonth}
      {(personnelCode.HasValue ? $"AND P.Code={personnelCode}" : "")}
      {(workshopCode.HasValue ? $"AND W.Workshop={workshopCode}" : "")}
      {(serviceLocationCode.HasValue ? $"AND W.CostCenter={serviceLocationCode}" : "")}
      {(treatyRowCode.HasValue ? $"AND W.TreatyRowCode={treatyRowCode}" : "")}
) T
WHERE RankA = 1";

        return await base
            .GetAllAsync<PersonnelItemDto>(sql, filter, pageNo, sort);
    }

    /// <summary>
    /// Counts people with this insurance number. When personnelCode is given, that person's own row
    /// is left out, so saving an edit does not clash with its own value. When personnelCode is null
    /// the parameter is still passed but never referenced.
    /// </summary>
    public async Task<bool> IsInsuranceNumberExistsAsync(string insuranceNumber, long? personnelCode = null)
    {
        var sql = @"SELECT COUNT(*) 
  FROM Ed_Personel 
 WHERE InsureNo = @InsuranceNumber
 " + (personnelCode.HasValue ? "AND Code <> @PersonnelCode" : "");

        return await _connectionContext.ExecuteScalarAsync<long>(sql, new
        {
            InsuranceNumber = insuranceNumber,
            PersonnelCode = personnelCode
        }) > 0;
    }

    /// <summary>
    /// Works like the insurance check, using DocumentNo, the column the DTOs expose as
    /// EquivalentCode.
    /// </summary>
    public async Task<bool> IsEquivalentCodeExistsAsync(string equivalentCode, long? personnelCode = null)
    {
        var sql = @"SELECT COUNT(*) 
  FROM Ed_Personel 
 WHERE DocumentNo = @EquivalentCode
 " + (personnelCode.HasValue ? "AND Code <> @PersonnelCode" : "");

        return await _connectionContext.ExecuteScalarAsync<long>(sql, new
        {
            EquivalentCode = equivalentCode,
            PersonnelCode = personnelCode
        }) > 0;
    }

    /// <summary>
    /// Works like the insurance check, using CodeMoadelPer, which maps to PersonnelNumber.
    /// </summary>
    public async Task<bool> IsPersonnelNumberExistsAsync(string personnelNumber, long? personnelCode = null)
    {
        var sql = @"SELECT COUNT(*) 
  FROM Ed_Personel 
 WHERE CodeMoadelPer = @PersonnelNumber
 " + (personnelCode.HasValue ? "AND Code <> @PersonnelCode" : "");

        return await _connectionContext.ExecuteScalarAsync<long>(sql, new
        {
            PersonnelNumber = personnelNumber,
            PersonnelCode = personnelCode
        }) > 0;
    }

    public async Task<bool> HasLinkCorrespondentAsync(long correspondentCode)
    {
        // Personnel rows share their Code with the correspondent (GetSql also returns P.Code as
        // CorrespondentCode), so any row with this code means the correspondent is linked to a
        // personnel record.
        var sql = $"SELECT COUNT(*) FROM ED_Personel WHERE Code = {correspondentCode}";
        return await _connectionContext.ExecuteScalarAsync<long>(sql) > 0;
    }

    private string GetSql(long? code = null)
    {
        // Columns are aliased to DTO property names, so renaming an alias breaks mapping for every
        // read that uses this SQL. The INNER JOIN to TarafHV hides personnel with no TarafHV row.
        // GenderName turns Sexuality 1 and 2 into fixed labels and anything else into an empty
        // string, and IncludeInTaxDisk reads null as 0. WHERE 1=1 lets the optional code clause
        // start with AND.
        return $@"SELECT Code = P.Code,
   CorrespondentCode = P.Code,
   EquivalentCode = DocumentNo,
   AccountNumber = AccountNo,
   Status = EmployeeState,
	FatherName = FtName,
	InsuranceNumber = InsureNo,
   StartDateLocal = StartDate,
   EndDateLocal = EndDate,
   RegDateLocal = RegDate,
	BirthPlace,
	BirthCertificatePlace = PassRegPlace,
	BirthCertificateNumber = P.PassNo,
	MaritalStatus = P.MaridState,
   PersonnelNumber = CodeMoadelPer,
	Gender = Sexuality,
   GenderName = CASE
       WHEN Sexuality = 1 THEN N'خانم' 
       WHEN Sexuality = 2 THEN N'آقا'
       ELSE '' 
       END,
	Summary = P.Description,
   BankCode = P.CodeBank,
   NationalCode = H.CodeMelli,
   BirthDateLocal = H.BirthDate,
   MobileNo,
   Tel = TelPhone,
   Email,
   PostalCode = CodePosti,
   Name = H.FullNameFamil,
   FirstName = H.Name,
   LastName = h.Famil,
   IncludeInTaxDisk = ISNULL(IncludeInTaxDisk,0)
FROM Ed_Personel P
INNER JOIN TarafHV H ON H.Code = P.Code
WHERE 1=1
" + (code.HasValue ? $"AND P.Code={code}" : "");
    }
}
