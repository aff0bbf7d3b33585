/*
 * Builds the insurance disk for one wage summary form. It does this by turning one workshop
 * aggregate and a set of employee rows into fixed-field disk records. Ruling wage factors are read
 * first and narrowed to a list of names. That list and the form code are passed to two repository
 * queries, one for workshop totals and one for per-employee figures. Each result is then mapped
 * field by field into DTOs. The employee list and the workshop record come back together in a
 * single response.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Salary.InsuranceDisk;
using RENNOTIA.Valtelix.Application.DTOs.Salary.WageReceipt;
using RENNOTIA.Valtelix.Application.Enums.Salary;
using RENNOTIA.Valtelix.Application.Enums.Salary.WageFactor;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Salary.InsuranceDisk.Query;

/// <summary>
/// Builds the insurance disk for one wage summary form: a single workshop record (DSKKAR) and one
/// employee record (DSKWOR) per row returned for that form.
/// </summary>
internal sealed class GetInsuranceDiskSummaryFormQueryHandler(
    IUnitOfWorkContext unitOfWorkContext,
    ITranslate translate) : IRequestHandler<GetInsuranceDiskQuery, BaseCommandResponse<DTOs.Salary.InsuranceDisk.InsuranceDiskDto>>
{
    /// <summary>
    /// Builds every value in sequence and returns only a Data payload. No status or error fields
    /// are set here.
    /// </summary>
    public async Task<BaseCommandResponse<DTOs.Salary.InsuranceDisk.InsuranceDiskDto>> Handle(GetInsuranceDiskQuery request, CancellationToken cancellationToken)
    {
        // One unit of work is obtained and reused for all three repository reads, so they share
        // the same context.
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        // Only factors of the Ruling type are fetched. Their Result collection is filtered into
        // names below.
        var wageFactors = await unitOfWork.WageFactorRepository
            .GetAllAsync(WageFactorType.Ruling);

        // Only active ruling factors that carry insurance and affect the daily insurance amount
        // are passed on; the same name list feeds both the workshop totals and the per-employee
        // rows, so the two stay consistent.
        var rulingFactorNames = wageFactors.Result
            .Where(x => x.HasInsurance && x.IsActive && !x.IsNoEffectInsuranceDailyAmount)
            .Select(x => x.LatinName);

        // The year and month fields treat YearMonth as a six-digit yyyyMM number. Left(4) then
        // Right(2) keeps the third and fourth digits as the two-digit year, and Right(2) keeps the
        // month digits. ToInt then drops any leading zero. The workshop code is left-padded to ten
        // characters, e.g. 12345 becomes "0000012345".
        var workshopInfo = await unitOfWork.WageReceiptRepository
            .GetWorkshopInfoBySummaryFormAsync(request.SummaryFormCode, rulingFactorNames);

        // DSK_TMAZ is the assigned total minus the monthly amount, e.g. 12,000,000 - 10,000,000 =
        // 2,000,000; the per-employee DSW_MAZ uses the same subtraction.
        var dskKar = new DSKKARDto
        {
            DSK_TMASH = workshopInfo.TTotalInsuranceAssignedAmount,
            DSK_TTOTL = workshopInfo.TTotalIncAmount,
            DSK_PRATE = 0,
            DSK_RATE = "23",
            DSK_NUM = workshopInfo.ReceiptCount,
            DSK_YY = (workshopInfo.YearMonth.ToString().Left(4)).Right(2).ToInt(),
            DSK_MM = (workshopInfo.YearMonth.ToString()).Right(2).ToInt(),
            DSK_TBIME = workshopInfo.TInsureAmountPer,
            DSK_TKOSO = workshopInfo.TInsureAmountWork,
            DSK_BIC = workshopInfo.TUnemploymentInsureAmount,
            DSK_ID = workshopInfo.WorkshopCode.ToStringEmpty().PadLeft(10, '0'),
            DSK_NAME = workshopInfo.WorkshopName,
            DSK_FARM = workshopInfo.WorkshopCorrespondentName,
            DSK_TMAH = workshopInfo.TMonthlyAmount,
            DSK_TROOZ = workshopInfo.TDailyAmount,
            DSK_TMAZ = workshopInfo.TTotalInsuranceAssignedAmount - workshopInfo.TMonthlyAmount,
            DSK_ADRS = workshopInfo.WorkshopAddress,
            DSK_INC = workshopInfo.TBaseYearsAmount,
            DSK_SPOUSE = workshopInfo.TMarriageAmount,
            DSK_TDD = workshopInfo.TQtyDayWork
        };

        // Employee rows use the same form code and factor name list as the workshop query. Each
        // row also repeats the workshop code and year/month derivations used for the workshop
        // record.
        var personnelData = await unitOfWork.WageReceiptRepository
            .GetPersonnelInfoBySummaryFormAsync(request.SummaryFormCode, rulingFactorNames);

        // One DSKWORDto is added per personnel row. An empty result yields an empty list, while
        // the workshop record is still returned.
        var dskWorList = new List<DSKWORDto>();
        // Any gender value other than Female gets the Male label, and nationality is always the
        // Irani text. Start and end dates are copied without slashes only when their first six
        // characters match YearMonth, meaning the employee started or left in the form's month. A
        // null date, or one from another month, gives an empty string.
        foreach (var workshopPersonnel in personnelData.Result)
            dskWorList.Add(new DSKWORDto
            {
                DSW_SEX = workshopPersonnel.PersonnelGender == (int)Gender.Female ? translate.Female : translate.Male,
                DSW_FNAME = workshopPersonnel.FirstName,
                DSW_LNAME = workshopPersonnel.LastName,
                DSW_DNAME = workshopPersonnel.FatherName,
                DSW_IDNO = workshopPersonnel.BirthCertificateNumber,
                DSW_IDPLC = workshopPersonnel.BirthCertificatePlace,
                DSW_BDATE = workshopPersonnel.BirthDateLocal?.Replace("/", ""),
                DSW_NAT = translate.Irani,
                PER_NATCOD = workshopPersonnel.NationalCode,
                DSW_ID1 = workshopPersonnel.InsuranceNumber,
                DSW_JOB = workshopPersonnel.InsuranceJobCode,
                DSW_OCP = workshopPersonnel.InsuranceJobName,
                DSW_EDATE = workshopPersonnel.PersonnelEndDateLocal?.Replace("/", "")?.Left(6) == workshopPersonnel.YearMonth.ToString() ? workshopPersonnel.PersonnelEndDateLocal?.Replace("/", "") : "",
                DSW_SDATE = workshopPersonnel.PersonnelStartDateLocal?.Replace("/", "")?.Left(6) == workshopPersonnel.YearMonth.ToString() ? workshopPersonnel.PersonnelStartDateLocal?.Replace("/", "") : "",
                DSW_MASH = workshopPersonnel.TotalInsuranceAssignedAmount,
                DSW_TOTL = workshopPersonnel.TotalIncAmount,
                DSW_BIME = workshopPersonnel.InsureAmountPer,
                DSW_DD = workshopPersonnel.QtyDayWork,
                DSW_ID = workshopPersonnel.WorkshopCode.ToStringEmpty().PadLeft(10, '0'),
                DSW_MAH = workshopPersonnel.MonthlyAmount,
                DSW_ROOZ = workshopPersonnel.DailyAmount,
                DSW_INC = workshopPersonnel.BaseYearsAmountDay,
                DSW_SPOUSE = workshopPersonnel.MarriageAmount,
                DSW_MAZ = workshopPersonnel.TotalInsuranceAssignedAmount - workshopPersonnel.MonthlyAmount,
                DSW_YY = (workshopPersonnel.YearMonth.ToString().Left(4)).Right(2).ToInt(),
                DSW_MM = (workshopPersonnel.YearMonth.ToString()).Right(2).ToInt()
            });

        // RecordCount is taken from the list just built, so it always equals the number of
        // employee records sent back.
        return new BaseCommandResponse<DTOs.Salary.InsuranceDisk.InsuranceDiskDto>
        {
            Data = new DTOs.Salary.InsuranceDisk.InsuranceDiskDto
            {
                DSKWOR = new ResultSet<DSKWORDto>
                {
                    Result = dskWorList,
                    RecordCount = dskWorList.Count
                },
                DSKKAR = dskKar
            }
        };
    }
}
