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

public class CalculatePersonnelPerformanceQuery : IRequest<BaseCommandResponse<ResultSet<PersonnelPerformanceAmountDto>>>
{
    public int YearMonth { get; set; }
    public long WorkshopCode { get; set; }
    public long? ServiceLocationCode { get; set; }
    public long? TreatyRowCode { get; set; }
    public string WageFactorLatinName { get; set; }
    public long? PersonnelCode { get; set; }
}

internal sealed class CalculatePersonnelPerformanceQueryHandler
    : IRequestHandler<CalculatePersonnelPerformanceQuery, BaseCommandResponse<ResultSet<PersonnelPerformanceAmountDto>>>
{
    private IUnitOfWorkContext unitOfWorkContext { get; set; }
    private ITranslate translate { get; set; }

    public CalculatePersonnelPerformanceQueryHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        this.unitOfWorkContext = unitOfWorkContext;
        this.translate = translate;
    }

    public async Task<BaseCommandResponse<ResultSet<PersonnelPerformanceAmountDto>>> Handle(
        CalculatePersonnelPerformanceQuery request,
        CancellationToken cancellationToken)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        var personnelResult = await unitOfWork.PersonnelRepository.GetItemsWithWageRulingAsync(
            request.YearMonth,
            request.PersonnelCode, 
            request.WorkshopCode, 
            request.ServiceLocationCode, 
            request.TreatyRowCode);

        var personnels = personnelResult.Result;

        var wageFactorResult = await unitOfWork.WageFactorRepository.GetAllAsync(WageFactorType.Ruling);
        var wageFactors = wageFactorResult.Result;
        var qtyDayWorkTypeCode = (await unitOfWork.WageFactorRepository.GetByLatinNameAsync("QtyDayWork")).Code;

        var wageFactorsNames = wageFactors.Where(x => x.IsActive && ((x.HasNewYearRewardEffect && request.WageFactorLatinName == "NewYearRewardAmount") || (x.HasYearsEffect && request.WageFactorLatinName == "YearsAmount"))).Select(x => x.LatinName);

        short? year = request.WageFactorLatinName == "YearsAmount" ? null : request.YearMonth.ToString().Left(4).ToShort();

        var results = new List<PersonnelPerformanceAmountDto>();
        var errors = new List<string>();

        short yearDate = request.YearMonth.ToString().Left(4).ToShort();
        var startDate = (yearDate + "/01/01").GetSystemDate()!.Value;
        var endDate = ((yearDate + 1) + "/01/01").GetSystemDate()!.Value.AddDays(-1);
        int days = (endDate - startDate).TotalDays.ToInt() + 1;

        foreach (var item in personnels)
        {
            decimal amount = 0;
            var wageRuling = await unitOfWork.WageRulingRepository.GetAsync(item.WageRulingCode);
            foreach (var propName in wageFactorsNames)
            {
                amount += wageRuling.GetType().GetProperty(propName).GetValue(wageRuling).ToDecimal();
            }

            var workingDays = await GetWorkingDaysAsync(year, item.Code, qtyDayWorkTypeCode, request.WorkshopCode, item.StartDateLocal);

            var payedAmount = await GetPayedAmountAsync(year, item.Code, request.WorkshopCode, request.WageFactorLatinName, item.StartDateLocal);

            if (request.WageFactorLatinName == "NewYearRewardAmount")
            {
                amount = (amount * workingDays) * 2 / days;
                decimal maxNewYearReward = await GetMaxNewYearRewardAmountAsync(request.YearMonth, wageRuling.ContractCode) * workingDays / days;
                if (maxNewYearReward == 0)
                {
                    errors.Add(String.Format(translate.GetValue("مقدار حداکثر عیدی برای قرارداد با کد {0} به درستی وارد نشده است"), (wageRuling.ContractCode)));
                }
                if (workingDays == 0)
                {
                    errors.Add(String.Format(translate.GetValue("تعداد روز کارکرد برای کارمند با کد {0} و کارگاه با کد {1} به درستی وارد نشده"), item.Code, (request.WorkshopCode)));
                }
                if (amount > maxNewYearReward)
                {
                    amount = maxNewYearReward;
                }
            }
            if (request.WageFactorLatinName == "YearsAmount")
            {
                if (workingDays == 0)
                {
                    errors.Add(String.Format(translate.GetValue("تعداد روز کارکرد برای کارمند با کد {0} و کارگاه با کد {1} به درستی وارد نشده"), item.Code, (request.WorkshopCode)));
                }
                amount = (amount * workingDays) / days;
            }

            amount = amount - payedAmount;
            results.Add(new PersonnelPerformanceAmountDto { Amount = Math.Round(amount, 0), PersonnelCode = item.Code, PersonnelName = item.Name });
        }

        return new BaseCommandResponse<ResultSet<PersonnelPerformanceAmountDto>>
        {
            Data = new ResultSet<PersonnelPerformanceAmountDto> { Result = results, RecordCount = results.Count },
            Message = errors.Join("<br />")
        };
    }

    private async Task<int> GetWorkingDaysAsync(short? year, long personnelCode, short qtyDayWorkTypeCode, long workshopCode, string startDateLocal)
    {
        var workingDaysOfYearResult = await unitOfWorkContext.GetUnitOfWork().PersonnelPerformanceRepository.GetAllAsync(workshopCode, qtyDayWorkTypeCode, year, null, personnelCode, personnelCode);
        var workingDaysOfYear = workingDaysOfYearResult.Result;

        return workingDaysOfYear?.Where(x => x.YearMonth >= startDateLocal.Replace("/", "").Left(6).ToInt()).Sum(x => (int?)x.Day) ?? 0;
    }

    private async Task<decimal> GetMaxNewYearRewardAmountAsync(int yearMonth, int contractTypeCode)
    {
        var contractTypeDetailResult = await unitOfWorkContext.GetUnitOfWork().ContractTypeDetailRepository.GetAllAsync(contractTypeCode, $"WHERE StartYearMonth <= {yearMonth} AND EndYearMonth >= {yearMonth}");
        var contractTypeDetail = contractTypeDetailResult.Result.FirstOrDefault();
        return contractTypeDetail?.MaxNewYearRewardAmount ?? 0;
    }

    private async Task<long> GetPayedAmountAsync(short? year, long personnelCode, long workshopCode, string wageFactorLatinName, string startDateLocal)
    {
        var wageReceiptsResult = await unitOfWorkContext.GetUnitOfWork().WageReceiptRepository.GetAllAsync(null, null, workshopCode, null, year, null, null, null, null, null, $"WHERE PersonnelCode={personnelCode}");
        var wageReceipts = wageReceiptsResult.Result;
        return wageReceipts?.Where(x => x.YearMonth >= startDateLocal.Replace("/", "").Left(6).ToInt()).Sum(x => (wageFactorLatinName == "NewYearRewardAmount" ? x.NewYearRewardAmount : x.YearsAmount)) ?? 0;
    }
}
