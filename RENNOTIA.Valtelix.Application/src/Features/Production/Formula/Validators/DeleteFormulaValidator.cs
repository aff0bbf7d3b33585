/*
 * Validates a formula delete command in two ways. The serial must be given, and a custom
 * asynchronous rule rejects the delete when the forecast repository reports a link to that
 * formula.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Production.Formula.Commands;

namespace RENNOTIA.Valtelix.Application.Features.Production.Formula.Validators;

public class DeleteFormulaValidator : AbstractValidator<DeleteFormulaCommand>
{
    public DeleteFormulaValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        #region Serial Validations

        // For a long value, NotEmpty fails on 0, so a serial of 0 yields the missing-serial
        // message.
        RuleFor(c => c.Serial)
            .NotEmpty().WithMessage(translate.GetValue("سریال فرمول وارد نشده است"));

        #endregion

        RuleFor(c => c)
            .CustomAsync(async (command, context, token) =>
            {
                var forecastRepository = unitOfWorkContext.GetUnitOfWork().ForecastRepository;

                var hasLinkFormula = await forecastRepository.HasLinkFormulaAsync(command.Serial);
                if (hasLinkFormula)
                {
                    // The translated text must keep its {0} placeholder, which receives the
                    // serial; for serial 42, the failure message shows 42 in that spot.
                    context.AddFailure(string.Format(translate.GetValue("فرمول با سریال {0} در تعریف کارت پیش بینی تولید استفاده شده امکان حذف وجود ندارد"), command.Serial));
                }
            });
    }
}
