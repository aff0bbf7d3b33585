/*
 * Guards loan type deletion. The Code must be above zero, and only then is the loan repository
 * asked whether any loan still refers to that type; if one does, a translated failure rejects the
 * deletion.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Salary.LoanType.Commands;
using FluentValidation;

namespace RENNOTIA.Valtelix.Application.Features.Salary.LoanType.Validators;

public class DeleteLoanTypeValidator : AbstractValidator<DeleteLoanTypeCommand>
{
    public DeleteLoanTypeValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        // Because of CascadeMode.Stop, a Code of 0 or below fails at GreaterThan and the database
        // lookup never runs.
        RuleFor(p => p.Code)
            .Cascade(CascadeMode.Stop)
            .GreaterThan(0).WithMessage(translate.GetValue("کد نوع وام وارد نشده است"))
            .CustomAsync(async (code, context, token) =>
            {
                var linkRecordExist = await unitOfWorkContext.GetUnitOfWork().LoanRepository.HasLinkLoanTypeAsync(code);

                if (linkRecordExist)
                {
                    context.AddFailure(translate.GetValue("نوع وام در تعریف وام استفاده شده امکان حذف وجود ندارد"));
                }
            });
    }
}
