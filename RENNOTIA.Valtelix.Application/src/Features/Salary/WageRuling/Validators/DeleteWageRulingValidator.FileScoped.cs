/*
 * Checks that a wage ruling can be deleted. Its code must be positive, and no wage receipt may be
 * linked to it, which is checked through the receipt repository.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Salary.WageRuling.Commands;

namespace RENNOTIA.Valtelix.Application.Features.Salary.WageRuling.Validators;

public class DeleteWageRulingValidator : AbstractValidator<DeleteWageRulingCommand>
{
    public DeleteWageRulingValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        // CascadeMode.Stop skips the database lookup when the code is zero or negative. Because
        // this rule is async, callers must run the validator with ValidateAsync.
        RuleFor(c => c.Code).Cascade(CascadeMode.Stop).GreaterThan(0).WithMessage(translate.GetValue("کد حکم وارد نشده است"))
            .CustomAsync(async (code, context, token) =>
            {
                if (await unitOfWork.WageReceiptRepository.HasLinkWageRulingAsync(code))
                    context.AddFailure(translate.GetValue("برای این حکم فیش حقوقی صادر شده امکان حذف وجود ندارد"));
            });
    }
}
