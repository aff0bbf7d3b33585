/*
 * Decides whether a personnel record may be deleted. Code must first be non-zero. Only then do the
 * dependent rules ask the wage ruling, loan and personnel performance repositories whether any
 * record links to this personnel. One translated failure is added for each repository that reports
 * a link.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Salary.Personnel.Commands;

namespace RENNOTIA.Valtelix.Application.Features.Salary.Personnel.Commands;

public sealed class DeletePersonnelCommandValidator : AbstractValidator<DeletePersonnelCommand>
{
    public DeletePersonnelCommandValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        // With CascadeMode.Stop and DependentRules, a Code of 0 fails NotEmpty, because zero is
        // the default for long, and none of the repository lookups run.
        RuleFor(c => c.Code)
            .Cascade(CascadeMode.Stop)
            .NotEmpty()
            .WithMessage(translate.GetValue("کد طرف حساب وارد نشده است"))
            .DependentRules(() =>
            {
                RuleFor(c => c.Code)
                    .CustomAsync(async (code, context, token) =>
                    {
                        if (await unitOfWork.WageRulingRepository.HasLinkPersonnelAsync(code))
                        {
                            context.AddFailure(translate.GetValue("برای کارمند حکم حقوقی ثبت شده امکان حذف وجود ندارد"));
                        }

                       
                         // The three checks are separate ifs, so a person with both a loan and a
                         // wage ruling gets two failures, not one.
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
