/*
 * FluentValidation rules for deleting a formula. The serial must be non-empty. An asynchronous
 * check asks the forecast repository whether the formula is linked, and if it is, a failure is
 * added with the serial formatted into the translated message.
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
        // NotEmpty on a long rejects 0, its default value.
        RuleFor(c => c.Serial).NotEmpty().WithMessage(translate.GetValue("سریال فرمول وارد نشده است"));

        RuleFor(c => c).CustomAsync(async (command, context, token) =>
        {
            if (await unitOfWorkContext.GetUnitOfWork().ForecastRepository.HasLinkFormulaAsync(command.Serial))
                context.AddFailure(string.Format(translate.GetValue("فرمول با سریال {0} در تعریف کارت پیش بینی تولید استفاده شده امکان حذف وجود ندارد"), command.Serial));
        });
    }
}
