/*
 * Checks a request to delete the wastes document of a forecast. The code must be given, the
 * forecast must exist, it must have a WastesDocumentSerial, and it must not have IsCertained set.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Production.Forecast.Commands;

namespace RENNOTIA.Valtelix.Application.Features.Production.Forecast.Validators
{
	public class DeleteForecastWastesDocumentValidator: AbstractValidator<DeleteForecastWastesDocumentCommand>
    {
        #region DeleteForecastWastesDocumentValidator
        public DeleteForecastWastesDocumentValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            // Failure text goes through translate.GetValue, and the later messages have the code
            // formatted into them.
            RuleFor(c => c.Code).NotEmpty().WithMessage(translate.GetValue("کد کارت پیش بینی وارد نشده است"));
            // Runs as one async rule over the whole command and loads the forecast once.
            RuleFor(c => c).CustomAsync(async (command, context, token) =>
            {
                var unitOfWork = unitOfWorkContext.GetUnitOfWork();
                var forecast = await unitOfWork.ForecastRepository.GetAsync(command.Code);
                // Stopping here keeps the later checks from reading a null forecast.
                if (forecast == null)
                {
                    context.AddFailure(string.Format(translate.GetValue("کارت پیش بینی تولید کد {0} وجود ندارد "), command.Code));
                    return;
                }

                // These two checks are independent, so both failures can be reported for the same
                // code.
                if (forecast.WastesDocumentSerial.HasValue == false)
                {
                    context.AddFailure(string.Format(translate.GetValue("کارت پیش بینی تولید کد {0} دارای سند ضایعات نمی باشد "), command.Code));
                }

                if (forecast.IsCertained)
                {
                    context.AddFailure(string.Format(translate.GetValue("کارت پیش بینی تولید کد {0} قطعی شده امکان حذف سند ضایعات آن وجود ندارد"), command.Code));
                }

                
            });
        }

        #endregion
	}
}
