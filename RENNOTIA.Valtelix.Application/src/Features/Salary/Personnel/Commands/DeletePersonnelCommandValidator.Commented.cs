/*
 * Validates a delete request in two stages. Code must not be 0, and only then is the code checked
 * for linked wage rulings, loans and personnel performance records. Each link found adds its own
 * translated failure, so one request can fail with up to three messages.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;

namespace RENNOTIA.Valtelix.Application.Features.Salary.Personnel.Commands;

public sealed class DeletePersonnelCommandValidator : AbstractValidator<DeletePersonnelCommand>
{
    public DeletePersonnelCommandValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        // On a long, NotEmpty rejects only 0. With CascadeMode.Stop and DependentRules, a zero
        // Code produces just the not-entered message and skips every repository lookup.
        RuleFor(c => c.Code).Cascade(CascadeMode.Stop)
        .NotEmpty().WithMessage(translate.GetValue("کد طرف حساب وارد نشده است"))
        .DependentRules(() =>
        {
            RuleFor(c => c.Code)
                    .CustomAsync(async (code, context, token) =>
                    {
                        // The three lookups run one after another, and none stops the next. For
                        // example, a code with both a loan and a performance record gets two
                        // failures.
                        if (await unitOfWork.WageRulingRepository.HasLinkPersonnelAsync(code))
                        {
                            context.AddFailure(translate.GetValue("برای کارمند حکم حقوقی ثبت شده امکان حذف وجود ندارد"));
                        }

                        if (await unitOfWork.LoanRepository.HasLinkPersonnelAsync(code))
                        {
                            context.AddFailure(translate.GetValue("برای کارمند وام ثبت شده امکان حذف وجود ندارد"));
                        }

                        if (await unitOfWork.PersonnelPerformanceRepository.HasLinkPersonnelAsync(code))
                        {
                            context.AddFailure(translate.GetValue("برای کارمند کارکرد ثبت شده امکان حذف وجود ندارد"));
                        }
                    });
        });
    }
}
