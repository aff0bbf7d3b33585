/*
 * Validates a create-subsidiary-account command before it is handled. Name must be non-empty. Code
 * must be positive, exactly six digits long, and not already stored in the subsidiary account
 * repository. Each failure message is passed through translate.GetValue.
 */
using FluentValidation;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.SubsidiaryAccount.Commands;

public sealed class CreateSubsidiaryAccountCommandValidator : AbstractValidator<CreateSubsidiaryAccountCommand>
{
    public CreateSubsidiaryAccountCommandValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        RuleFor(s => s.Name).NotEmpty().WithMessage(translate.GetValue("نام حساب معین وارد نشده است"));

        RuleFor(s => s.Code)
            .Cascade(CascadeMode.Stop)
            .GreaterThan(0).WithMessage(translate.GetValue("کد حساب معین نا معتبر است"))
            .Must(a => a.ToString().Length.Equals(6)).WithMessage(translate.GetValue("کد حساب معین باید یک عدد شش رقمی باشد و با کد کل خود شروع شود"))
            .MustAsync(async (code, token) => !(await unitOfWorkContext.GetUnitOfWork().SubsidiaryAccountRepository.IsEntityExistsAsync(code)))
            .WithMessage(s => string.Format(translate.GetValue("کد حساب معین {0} قبلا در سیستم ثبت شده است"), s.Code));
    }
}
