/*
 * Checks a request to delete several forecasts. At least one code must be given, and each code
 * fails if its forecast has IsCertained set or if OrderRepository reports a link to it.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Production.Forecast.Commands;

namespace RENNOTIA.Valtelix.Application.Features.Production.Forecast.Validators
{
	public class DeleteForecastValidator: AbstractValidator<DeleteForecastCommand>
    {
        #region DeleteForecastValidator
        public DeleteForecastValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            RuleFor(c => c.Codes).NotEmpty().WithMessage(translate.GetValue("کد کارت پیش بینی وارد نشده است"));
            RuleFor(c => c).CustomAsync(async (command, context, token) =>
            {
                var unitOfWork = unitOfWorkContext.GetUnitOfWork();
                // Every code is checked and the failures accumulate, so one request can report
                // several codes.
                foreach (var code in command.Codes)
                {
                    var forecast = await unitOfWork.ForecastRepository.GetAsync(code);
                    // A code with no forecast is not reported here, because the null-conditional
                    // makes this check false for it.
                    if (forecast?.IsCertained == true)
                    {
                        context.AddFailure(string.Format(translate.GetValue("کارت پیش بینی تولید کد {0} قطعی شده امکان حذف وجود ندارد"), code));
                    }

                    // The link check runs even when the forecast was not found.
                    var hasLink = await unitOfWork.OrderRepository.HasLinkForecastAsync(code);

                    if (hasLink)
                    {
                        context.AddFailure(string.Format(translate.GetValue("کارت پیش بینی تولید کد {0} در کارت تولید استفاده شده امکان حذف وجود ندارد"), code));
                    }
                }

                
            });
        }

        #endregion
	}
}
