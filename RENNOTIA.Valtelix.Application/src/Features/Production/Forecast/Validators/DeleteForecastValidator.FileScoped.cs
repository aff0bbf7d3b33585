/*
 * Checks every forecast code in a bulk delete request and collects a failure for each forecast
 * that is certained and for each one that OrderRepository.HasLinkForecastAsync reports as linked.
 * The loop does not stop at the first failure, so one response can list all blocked codes.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Production.Forecast.Commands;

namespace RENNOTIA.Valtelix.Application.Features.Production.Forecast.Validators;

public class DeleteForecastValidator : AbstractValidator<DeleteForecastCommand>
{
    public DeleteForecastValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        RuleFor(c => c.Codes).NotEmpty().WithMessage(translate.GetValue("کد کارت پیش بینی وارد نشده است"));

        RuleFor(c => c).CustomAsync(async (command, context, token) =>
        {
            var unitOfWork = unitOfWorkContext.GetUnitOfWork();
            // Each code costs two awaited lookups, run in order, and can add two failures: for
            // codes [5, 7], where 5 is certained and linked, code 5 yields two messages.
            foreach (var forecastCode in command.Codes)
            {
                var forecast = await unitOfWork.ForecastRepository.GetAsync(forecastCode);
                // An unknown code is not reported by this rule; only the link check still applies
                // to it.
                if (forecast != null && forecast.IsCertained)
                {
                    context.AddFailure(string.Format(translate.GetValue("کارت پیش بینی تولید کد {0} قطعی شده امکان حذف وجود ندارد"), forecastCode));
                }

                var hasLink = await unitOfWork.OrderRepository.HasLinkForecastAsync(forecastCode);
                if (hasLink)
                {
                    context.AddFailure(string.Format(translate.GetValue("کارت پیش بینی تولید کد {0} در کارت تولید استفاده شده امکان حذف وجود ندارد"), forecastCode));
                }
            }

            return;
        });
    }
}
