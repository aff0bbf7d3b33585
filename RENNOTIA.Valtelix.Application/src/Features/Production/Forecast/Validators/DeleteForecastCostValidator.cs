/*
 * Checks a request to delete a cost from a production forecast: ForecastCode and CostCode must be
 * non-empty, and the forecast must exist and must not be certained. The existence and certained
 * checks look the forecast up through the current unit of work's ForecastRepository. Because that
 * rule is asynchronous, the validator has to be run through FluentValidation's async API.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Production.Forecast.Commands;

namespace RENNOTIA.Valtelix.Application.Features.Production.Forecast.Validators;

public class DeleteForecastCostValidator : AbstractValidator<DeleteForecastCostCommand>
{
    public DeleteForecastCostValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        RuleFor(c => c.ForecastCode).NotEmpty().WithMessage(translate.GetValue("کد کارت پیش بینی وارد نشده است"));

        RuleFor(c => c.CostCode).NotEmpty().WithMessage(translate.GetValue("کد هزینه وارد نشده است"));

        RuleFor(c => c).CustomAsync(async (command, context, token) =>
        {
            var forecast = await unitOfWorkContext.GetUnitOfWork().ForecastRepository.GetAsync(command.ForecastCode);
            // A missing forecast ends the check early, because IsCertained cannot be read on a
            // null result.
            if (forecast == null)
            {
                context.AddFailure(string.Format(translate.GetValue("کارت پیش بینی تولید کد {0} وجود ندارد "), command.ForecastCode));
                return;
            }
            if (forecast.IsCertained)
            {
                context.AddFailure(string.Format(translate.GetValue("کارت پیش بینی تولید کد {0} قطعی شده امکان حذف هزینه آن وجود ندارد"), command.ForecastCode));
            }

            return;
        });
    }
}
