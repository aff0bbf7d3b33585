/*
 * Supplies the performance calculation with two per-person totals for a year. Days worked are
 * summed from performance rows of the day-count wage factor, and the amount already paid is summed
 * from wage receipts. Both count only the months from the person's start month onward.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Salary;
using RENNOTIA.Valtelix.Application.DTOs.Salary.PersonnelPerformance;
using RENNOTIA.Valtelix.Application.DTOs.Salary.WageFactor;
using RENNOTIA.Valtelix.Application.DTOs.Salary.WageRuling;
using RENNOTIA.Valtelix.Application.Enums.Salary.WageFactor;
using RENNOTIA.Valtelix.Application.Responses;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Salary.PersonnelPerformance.Queries;

internal sealed partial class CalculatePersonnelPerformanceQueryHandler
    : IRequestHandler<CalculatePersonnelPerformanceQuery, BaseCommandResponse<ResultSet<PersonnelPerformanceAmountDto>>>
{

    private async Task<int> GetWorkingDaysAsync(short? year, long personnelCode, short qtyDayWorkTypeCode, long workshopCode, string startDateLocal)
    {
        var workingDaysOfYearResult = await _unitOfWorkContext.GetUnitOfWork().PersonnelPerformanceRepository.GetAllAsync(workshopCode, qtyDayWorkTypeCode, year, null, personnelCode, personnelCode);
        var workingDaysOfYear = workingDaysOfYearResult.Result;

        // The start date's slashes are dropped and its first six digits kept, so 1234/05/17 gives
        // 123405; a null list or no matching rows gives 0.
        return workingDaysOfYear?.Where(x => x.YearMonth >= startDateLocal.Replace("/", "").Left(6).ToInt()).Sum(x => (int?)x.Day) ?? 0;
    }

    private async Task<long> GetPayedAmountAsync(short? year, long personnelCode, long workshopCode, string wageFactorLatinName, string startDateLocal)
    {
        // Receipts are narrowed to the person through a WHERE clause built from the code, and to
        // the workshop and year by argument.
        var wageReceiptsResult = await _unitOfWorkContext.GetUnitOfWork().WageReceiptRepository.GetAllAsync(null, null, workshopCode, null, year, null, null, null, null, null, $"WHERE PersonnelCode={personnelCode}");
        var wageReceipts = wageReceiptsResult.Result;
        // The new year reward column is summed when that name is asked for; otherwise the years
        // amount column is summed.
        return wageReceipts?.Where(x => x.YearMonth >= startDateLocal.Replace("/", "").Left(6).ToInt()).Sum(x => (wageFactorLatinName == "NewYearRewardAmount" ? x.NewYearRewardAmount : x.YearsAmount)) ?? 0;
    }
}
