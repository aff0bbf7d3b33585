/*
 * Computes each person's new year reward or years amount for a workshop. It sums the wage-ruling
 * fields named by the active factors for the chosen amount and prorates that sum by days worked
 * against days in the year. A reward is capped by the contract maximum, and amounts already paid
 * on receipts are subtracted. Problems are gathered as messages while every person still gets a
 * row.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Salary.PersonnelPerformance;
using RENNOTIA.Valtelix.Application.DTOs.Salary.WageFactor;
using RENNOTIA.Valtelix.Application.Enums.Salary.WageFactor;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Salary.PersonnelPerformance.Queries
{
    public class CalculatePersonnelPerformanceQuery : IRequest<BaseCommandResponse<ResultSet<PersonnelPerformanceAmountDto>>>
    {
        /// <summary>
        /// Read as digits, the first four give the year, so 123405 gives year 1234.
        /// </summary>
        public int YearMonth { get; set; }
        public long WorkshopCode { get; set; }
        public long? ServiceLocationCode { get; set; }
        public long? TreatyRowCode { get; set; }
        /// <summary>
        /// Only "NewYearRewardAmount" and "YearsAmount" select wage factors; any other value sums
        /// nothing and yields the negated receipts total.
        /// </summary>
        public string WageFactorLatinName { get; set; }
        public long? PersonnelCode { get; set; }
    }

    internal sealed partial class CalculatePersonnelPerformanceQueryHandler : IRequestHandler<CalculatePersonnelPerformanceQuery, BaseCommandResponse<ResultSet<PersonnelPerformanceAmountDto>>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly ITranslate _translate;

        public CalculatePersonnelPerformanceQueryHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _translate = translate;
        }

        public async Task<BaseCommandResponse<ResultSet<PersonnelPerformanceAmountDto>>> Handle(CalculatePersonnelPerformanceQuery request, CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

            var personnels = (await unitOfWork.PersonnelRepository.GetItemsWithWageRulingAsync(request.YearMonth, personnelCode: request.PersonnelCode, workshopCode: request.WorkshopCode,
                  serviceLocationCode: request.ServiceLocationCode, treatyRowCode: request.TreatyRowCode)).Result;
            var wageFactors = (await unitOfWork.WageFactorRepository.GetAllAsync(type: WageFactorType.Ruling)).Result;

            //Find qty day work latin name
            var qtyDayWorkTypeCode = (await unitOfWork.WageFactorRepository.GetByLatinNameAsync("QtyDayWork")).Code;

            // Each selected LatinName must match a property name on the wage ruling, since it is
            // read by reflection below.
            var wageFactorsNames = wageFactors
                .Where(x => x.IsActive
                    && ((x.HasNewYearRewardEffect && request.WageFactorLatinName == "NewYearRewardAmount") || (x.HasYearsEffect && request.WageFactorLatinName == "YearsAmount")))
                .Select(x => x.LatinName);

            //Find year
            var year = request.WageFactorLatinName != "YearsAmount" ? (short?)request.YearMonth.ToString().Left(4).ToShort() : null;

            var result = new List<PersonnelPerformanceAmountDto>();
            var errors = new List<string>();

            //find days between two dates
            var fromDate = $"{request.YearMonth.ToString().Left(4).ToShort()}/01/01".GetSystemDate();
            var toDate = $"{request.YearMonth.ToString().Left(4).ToShort() + 1}/01/01".GetSystemDate()?.AddDays(-1);
            // The last day is the next year's first day minus one, so days counts the first
            // through last day of the year inclusive; both conversions must succeed, because
            // .Value is read.
            var days = ((toDate.Value - fromDate.Value).TotalDays).ToInt() + 1;

            foreach (var item in personnels)
            {
                decimal privateAmount = 0;

                var wageRuling = await unitOfWork.WageRulingRepository.GetAsync(item.WageRulingCode);

                foreach (var wageFactorName in wageFactorsNames)
                    privateAmount += wageRuling.GetType().GetProperty(wageFactorName).GetValue(wageRuling, null).ToDecimal();

                var workingDays = await GetWorkingDaysAsync(year, item.Code, qtyDayWorkTypeCode, request.WorkshopCode, item.StartDateLocal);

                var payedAmount = await GetPayedAmountAsync(year, item.Code, request.WorkshopCode, request.WageFactorLatinName, item.StartDateLocal);

                // With a summed 1,000,000, 180 working days and 360 days, the reward is 1,000,000
                // × 180 × 2 / 360 = 1,000,000; a maximum of 3,000,000 prorates to 1,500,000, so no
                // cap applies.
                if (request.WageFactorLatinName == "NewYearRewardAmount")
                {
                    //Calculate new year reward
                    privateAmount = (privateAmount * workingDays * 2) / days;

                    //working day تقسیم بر 365 ضرب در کف پاداش
                    var maxNewYearRewardAmount = (await GetMaxNewYearRewardAmountAsync(request.YearMonth, wageRuling.ContractCode) * workingDays) / days;

                    if (maxNewYearRewardAmount == 0)
                        errors.Add(string.Format(_translate.GetValue("مقدار حداکثر عیدی برای قرارداد با کد {0} به درستی وارد نشده است"), wageRuling.ContractCode));

                    if (workingDays == 0)
                        errors.Add(string.Format(_translate.GetValue("تعداد روز کارکرد برای کارمند با کد {0} و کارگاه با کد {1} به درستی وارد نشده"), item.Code, request.WorkshopCode));

                    // When no maximum is found, the cap is 0, so any positive reward is cut to 0
                    // as well as being reported.
                    if (privateAmount > maxNewYearRewardAmount)
                        privateAmount = maxNewYearRewardAmount;
                }

                if (request.WageFactorLatinName == "YearsAmount")
                {
                    if (workingDays == 0)
                        errors.Add(string.Format(_translate.GetValue("تعداد روز کارکرد برای کارمند با کد {0} و کارگاه با کد {1} به درستی وارد نشده"), item.Code, request.WorkshopCode));

                    // Unlike the reward, the years amount is prorated without doubling and has no
                    // cap.
                    privateAmount = (privateAmount * workingDays) / days;
                }

                // Receipts already paid are subtracted, so the amount can go negative; Math.Round
                // with no mode rounds halves to even.
                privateAmount = privateAmount - payedAmount;

                result.Add(new PersonnelPerformanceAmountDto()
                {
                    Amount = Math.Round(privateAmount, 0),
                    PersonnelCode = item.Code,
                    PersonnelName = item.Name,
                });
            }

            // RecordCount is the number of personnel processed, and Message passes the collected
            // errors to Join with "<br />" as the separator.
            return new BaseCommandResponse<ResultSet<PersonnelPerformanceAmountDto>>()
            {
                Data = new ResultSet<PersonnelPerformanceAmountDto>()
                {
                    Result = result,
                    RecordCount = result.Count
                },
                Message = errors.Join("<br />")
            };
        }

        /// <summary>
        /// Takes the first contract type detail for the contract whose start and end months bracket
        /// yearMonth, using a WHERE clause built from that number, and returns its maximum reward,
        /// or zero when none matches.
        /// </summary>
        private async Task<decimal> GetMaxNewYearRewardAmountAsync(int yearMonth, int contractTypeCode)
        {
            var contractTypeDetail = (await _unitOfWorkContext.GetUnitOfWork().ContractTypeDetailRepository.GetAllAsync(contractTypeCode: contractTypeCode, selectionCriteria: $"WHERE StartYearMonth <= {yearMonth} AND EndYearMonth >= {yearMonth}")).Result.FirstOrDefault();
            return contractTypeDetail?.MaxNewYearRewardAmount ?? decimal.Zero;
        }
    }
}
