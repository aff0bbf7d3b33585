/*
 * Reads and writes wage-ruling rows in the Hd_WageRuling table through Dapper, using the
 * connection the base repository supplies. Insert and update bind entity properties to columns
 * with different names by matching parameter names. Reads all go through one shared SELECT
 * builder, which renames those columns back to DTO names, joins lookup tables for display names
 * and adds translated labels. GetAsync and GetAllAsync differ only in which optional filter they
 * give that builder. GetAllAsync then passes the SQL text, with filter, page number and sort, to
 * the base class's generic GetAllAsync.
 */
using System.Globalization;
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Salary;
using RENNOTIA.Valtelix.Application.DTOs.Salary.WageRuling;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.Salary;

internal sealed partial class WageRulingRepository : GenericRepository, IWageRulingRepository
{
    /// <summary>
    /// Used only while building the read query, to turn fixed label texts into their current
    /// translation before they are embedded in the SQL.
    /// </summary>
    private ITranslate _translate;
    public WageRulingRepository(IConnectionContext connectionContext, ITranslate translate) : base(connectionContext)
    {
      _translate = translate;  
    }

    public async Task InsertAsync(Domain.Entities.Salary.WageRuling entity)
    {
        var sql =
        $@"INSERT INTO Hd_WageRuling(
   CodePersonel,
   RulingNo,
   RegDate,
   ContractType,
   ActiveDate,
   FinishDate,
   MarridState,
   Education,
   Position,
   CodeJob,
   QtyChildren,
   WorkShop,
   CostCenter,
   BaseAmount,
   BaseYearsAmount,
   ChildrensAmount,
   MarriageAmount,
   CouponAmount,
   HousingAmount,
   TransferAmount,
   BadWeatherAmount,
   WorkPlaceExtAmount,
   BadWorkConditionAmount,
   AbsorbAmount,
   EtcExtAmount1,
   EtcExtAmount2,
   EtcExtAmount3,
   EtcExtAmount4,
   EtcExtAmount5,
   EtcExtAmount6,
   EtcExtAmount7,
   EtcExtAmount8,
   Description,
   FieldOfStudy,
   CodeTypeRuling,
   AmountHour,
   IsUpdated,
   TreatyRowCode,
   ProjectCode,
   HousingState,
   TransportState,
   InsuranceType,
   ExemptionTypeCode,
   CategoryCode,
   ExceptionTypeCode,
   TuitionAmount,
   StandByAmount,
   EffortAmount)
VALUES(
   @PersonnelCode,
   @RulingNumber,
   @RegDateLocal,
   @ContractCode,
   @FromDateLocal,
   @ToDateLocal,
   @MaritalStatus,
   @EducationTypeCode,
   @OrganizationalPositionCode,
   @InsuranceJobCode,
   @ChildrenCount,
   @WorkshopCode,
   @ServiceLocationCode,
   @BaseAmount,
   @BaseYearsAmount,
   @ChildrensAmount,
   @MarriageAmount,
   @CouponAmount,
   @HousingAmount,
   @TransferAmount,
   @BadWeatherAmount,
   @WorkPlaceExtAmount,
   @BadWorkConditionAmount,
   @AbsorbAmount,
   @EtcExtAmount1,
   @EtcExtAmount2,
   @EtcExtAmount3,
   @EtcExtAmount4,
   @EtcExtAmount5,
   @EtcExtAmount6,
   @EtcExtAmount7,
   @EtcExtAmount8,
   @Summary,
   @FieldOfStudy,
   @EmploymentTypeCode,
   @AmountHour,
   0,
   @TreatyRowCode,
   @ProjectCode,
   @HousingState,
   @TransportState,
   @InsuranceType,
   @ExemptionTypeCode,
   @CategoryCode,
   @ExceptionTypeCode,
   @TuitionAmount,
   @StandByAmount,
   @EffortAmount)
SET @Code = SCOPE_IDENTITY()";
        // Output registers a callback so that, after the command runs, Dapper copies @Code back
        // into entity.Code; callers read the new key from the same object they passed in.
        await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity).Output(entity, x => x.Code));
    }

    /// <summary>
    /// Writes every editable column of the row whose Code equals entity.Code. CodePersonel, RegDate
    /// and IsUpdated are not in the SET list, so the personnel link, registration date and the 0
    /// flag written on insert keep their stored values. If no row has that Code, nothing changes
    /// and the affected-row count is discarded.
    /// </summary>
    public async Task UpdateAsync(Domain.Entities.Salary.WageRuling entity)
    {
        var sql =
        $@"UPDATE Hd_WageRuling
SET RulingNo = @RulingNumber,
   ContractType = @ContractCode,
   ActiveDate = @FromDateLocal,
   FinishDate = @ToDateLocal,
   MarridState = @MaritalStatus,
   Education = @EducationTypeCode,
   Position = @OrganizationalPositionCode,
   CodeJob = @InsuranceJobCode,
   QtyChildren = @ChildrenCount,
   WorkShop = @WorkshopCode,
   CostCenter = @ServiceLocationCode,
   BaseAmount = @BaseAmount,
   BaseYearsAmount = @BaseYearsAmount,
   ChildrensAmount = @ChildrensAmount,
   MarriageAmount = @MarriageAmount,
   CouponAmount = @CouponAmount,
   HousingAmount = @HousingAmount,
   TransferAmount = @TransferAmount,
   BadWeatherAmount = @BadWeatherAmount,
   WorkPlaceExtAmount = @WorkPlaceExtAmount,
   BadWorkConditionAmount = @BadWorkConditionAmount,
   AbsorbAmount = @AbsorbAmount,
   EtcExtAmount1 = @EtcExtAmount1,
   EtcExtAmount2 = @EtcExtAmount2,
   EtcExtAmount3 = @EtcExtAmount3,
   EtcExtAmount4 = @EtcExtAmount4,
   EtcExtAmount5 = @EtcExtAmount5,
   EtcExtAmount6 = @EtcExtAmount6,
   EtcExtAmount7 = @EtcExtAmount7,
   EtcExtAmount8 = @EtcExtAmount8,
   Description = @Summary,
   FieldOfStudy = @FieldOfStudy,
   CodeTypeRuling = @EmploymentTypeCode,
   AmountHour = @AmountHour,
   TreatyRowCode = @TreatyRowCode,
   ProjectCode = @ProjectCode,
   HousingState = @HousingState,
   TransportState = @TransportState,
   InsuranceType = @InsuranceType,
   ExemptionTypeCode = @ExemptionTypeCode,
   CategoryCode = @CategoryCode,
   ExceptionTypeCode = @ExceptionTypeCode,
   TuitionAmount = @TuitionAmount,
   StandByAmount = @StandByAmount,
   EffortAmount = @EffortAmount
WHERE Code = @Code";
        await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity));
    }

    /// <summary>
    /// Returns the first row of the shared query restricted to this Code, or null when no ruling
    /// has it.
    /// </summary>
    public async Task<WageRulingDto?> GetAsync(long code)
    {
        var sql = GetSql(code: code);
        return await _connectionContext.QueryFirstOrDefaultAsync<WageRulingDto>(sql);
    }

    public async Task<ResultSet<WageRulingDto>> GetAllAsync(
        long? personnelCode,
        string? filter = null, string? sort = null, int pageNo = -1)
    {
        // A null sort falls back to highest Code first; an explicit sort string replaces this
        // default rather than adding to it.
        sort ??= "Code DESC";
        // A null personnelCode leaves the query without a person filter, so every ruling is
        // included.
        var sql = GetSql(personnelCode: personnelCode);
        return await GetAllAsync<WageRulingDto>(sql, filter, pageNo, sort);
    }

    /// <summary>
    /// Both filters are optional and can be combined; with neither, the query covers all rulings.
    /// The long values are interpolated straight into the text, so the result is a complete SQL
    /// string with no parameters to bind.
    /// </summary>
    private string GetSql(long? code = null, long? personnelCode = null)
    {
        // Every join is a LEFT JOIN, so a ruling is still returned when a lookup row is missing,
        // with that name column null. Gender labels are fixed text, while housing, transport and
        // insurance labels go through _translate each time the SQL is built; a state value outside
        // the listed cases has no ELSE and reads as NULL. A PassNo of '-1' comes back empty and a
        // null ExceptionTypeCode as 1. SumRuling adds the amount columns in SQL, e.g. BaseAmount
        // 1000 plus HousingAmount 200 with the rest 0 gives 1200; a single NULL amount makes the
        // whole sum NULL.
        string sql = $@"SELECT 
   Code = Wr.Code,
	PersonnelCode = P.Code,
   PersonnelName = Tf.FullNameFamil,
   GenderName = 
       CASE 
           WHEN P.Sexuality = 1 THEN N'خانم' 
           WHEN P.Sexuality = 2 THEN N'آقا'
           ELSE ''
       END,
	RegDateLocal = Wr.RegDate,
	RulingNumber = RulingNo,
	ContractCode = ContractType,
   ContractName = Ct.Name,
	FromDateLocal = ActiveDate,
	ToDateLocal = FinishDate,
	MaritalStatus = MarridState,
	EducationTypeCode = Education,
   EducationTypeName = Ed.Name,
	OrganizationalPositionCode = Position,
   OrganizationalPositionName = Po.Name,
	InsuranceJobCode = CodeJob,
   InsuranceJobName = Jb.Name,
	ChildrenCount = QtyChildren,
	WorkshopCode = WorkShop,
   WorkshopName = Ws.Name,
	ServiceLocationCode = CostCenter,
   ServiceLocationName = Cc.Name,
	BaseAmount,
	BaseYearsAmount,
	ChildrensAmount,
   MarriageAmount,
	CouponAmount,
	HousingAmount,
	TransferAmount,
	BadWeatherAmount,
   WorkPlaceExtAmount,
   BadWorkConditionAmount,
   AbsorbAmount,
   AmountHour,
   EtcExtAmount1,
   EtcExtAmount2,
   EtcExtAmount3,
   EtcExtAmount4,
   EtcExtAmount5,
   EtcExtAmount6,
   EtcExtAmount7,
   EtcExtAmount8,
   FieldOfStudy,
	NationalCode = Tf.CodeMelli,
   BirthDate = Tf.BirthDate,
	BirthPlace = P.BirthPlace,
   FatherName = P.FtName,
	BirthCertificateNumber = CASE WHEN P.PassNo = '-1' THEN '' ELSE P.PassNo END,
   BirthCertificatePlace = P.PassRegPlace,
   Summary = Wr.Description,
   PersonnelNumber = P.CodeMoadelPer,
   EmploymentTypeCode = Wr.CodeTypeRuling,
   EmploymentTypeName = Tr.Description,
   SumRuling = (Wr.BaseAmount + Wr.BaseYearsAmount + Wr.ChildrensAmount + Wr.CouponAmount + Wr.HousingAmount + Wr.TransferAmount + Wr.EtcExtAmount1 + Wr.EtcExtAmount2 + Wr.EtcExtAmount3 + Wr.EtcExtAmount4 + Wr.EtcExtAmount5 + Wr.EtcExtAmount6 + Wr.EtcExtAmount7 + Wr.EtcExtAmount8 + Wr.AmountHour + Wr.BadWorkConditionAmount + Wr.BadWeatherAmount + Wr.WorkPlaceExtAmount + Wr.AbsorbAmount + Wr.MarriageAmount + Wr.TuitionAmount + Wr.StandByAmount + Wr.EffortAmount),
   TreatyRowCode,
   TreatyRowName = Py.Name,
   ProjectAccountCode = ProjectCode,
   ProjectAccountName = Pr.Name,
   ProjectAccountId = Pr.Id,
   HousingState = Wr.HousingState,
   HousingStateName = 
       CASE 
           WHEN HousingState = 1 THEN N'{_translate.GetValue("ندارد")}'
           WHEN HousingState = 2 THEN N'{_translate.GetValue("با اثاثیه")}'
           WHEN HousingState = 3 THEN N'{_translate.GetValue("بدون اثاثیه")}'
       END,
   TransportState = Wr.TransportState,
   TransportStateName = 
       CASE 
           WHEN TransportState = 1 THEN N'{_translate.GetValue("ندارد")}'
           WHEN TransportState = 2 THEN N'{_translate.GetValue("با راننده")}'
           WHEN TransportState = 3 THEN N'{_translate.GetValue("بدون راننده")}'
       END, 
   InsuranceType = Wr.InsuranceType,
   InsuranceTypeName = 
       CASE 
           WHEN InsuranceType = 1 THEN N'{_translate.GetValue("خدمات درمانی")}'
           WHEN InsuranceType = 2 THEN N'{_translate.GetValue("تامین اجتماعی")}'
           WHEN InsuranceType = 3 THEN N'{_translate.GetValue("بیمه سلامت")}'
           WHEN InsuranceType = 4 THEN N'{_translate.GetValue("سایر")}'
           WHEN InsuranceType = 5 THEN N'{_translate.GetValue("ندارد")}'
       END,
   ExemptionTypeCode,
   CategoryCode,
   ExceptionTypeCode = ISNULL(Wr.ExceptionTypeCode,1),
   TuitionAmount,
   StandByAmount,
   EffortAmount
FROM Hd_WageRuling Wr 
LEFT JOIN Ed_Personel P ON Wr.CodePersonel = P.Code  
LEFT JOIN TarafHV Tf ON P.Code = Tf.Code
LEFT JOIN Gn_Shahr Ci ON Tf.CityCode = Ci.CodeMoadel
LEFT JOIN HD_Education Ed ON Ed.Code = Wr.Education
LEFT JOIN Hd_InsurJobs Jb ON Jb.Code = Wr.CodeJob
LEFT JOIN HD_OrganizationalPosition Po ON Po.Code = Position
LEFT JOIN HD_CostCenter Cc ON Cc.Code = Wr.CostCenter
LEFT JOIN Hd_ContractTypes Ct ON Ct.Code = Wr.ContractType
LEFT JOIN HD_Workshop Ws ON Ws.Code = WorkShop
LEFT JOIN Hd_TypesRuling Tr ON Wr.CodeTypeRuling = Tr.Code  
LEFT JOIN TreatyRow Py ON Py.Code = Wr.TreatyRowCode
LEFT JOIN Tbltafzili Pr ON Pr.Code = Wr.ProjectCode
WHERE 1=1
   {(code.HasValue ? $"AND Wr.Code={code}" : "")}
   {(personnelCode.HasValue ? $"AND P.Code = {personnelCode}" : "")}";

        return sql;
    }
}
