/*
 * Mediator request to edit a wage factor, identified by its Int16 Code. Only the name, priority,
 * flags and subsidiary account code are taken from the caller; the handler reads LatinName, Type
 * and IsAmount from the stored wage factor instead.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.WageFactor.Commands;

public class UpdateWageFactorCommand : IRequest<BaseCommandResponse<bool>>
{
    public Int16 Code { get; set; }
    public string Name { get; set; }
    public Int16 Priority { get; set; }
    public bool HasExtWork { get; set; }
    public bool HasTax { get; set; }
    public bool HasMonthRate { get; set; }
    public bool IsDec { get; set; }
    public bool IsActive { get; set; }
    public bool IsMinute { get; set; }
    public bool IsHour { get; set; }
    public bool IsDay { get; set; }
    public bool IsContinuous { get; set; }
    public bool IsWelfare { get; set; }
    public bool HasWorkingDaysEffect { get; set; }
    public bool HasNewYearRewardEffect { get; set; }
    public bool HasYearsEffect { get; set; }
    public bool IsReceiptPrint { get; set; }
    public bool HasInsurance { get; set; }
    public long? SubsidiaryAccountCode { get; set; }
    public bool IsNoEffectInsuranceDailyAmount { get; set; }

}
