/*
 * Validates DeleteRoleCommand. The code must be non-empty. One async check then asks the role
 * repository whether the code exists and the user repository whether any user is linked to it,
 * adding a translated failure for each problem.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.General.Role.Commands;
using FluentValidation;

namespace RENNOTIA.Valtelix.Application.Features.General.Role.Validators;

public class DeleteRoleValidator : AbstractValidator<DeleteRoleCommand>
{
    public DeleteRoleValidator(IUnitOfWorkContext unitOfWorkContext,
        ITranslate translate)
    {
        var work = unitOfWorkContext.GetUnitOfWork();

        // For a long, NotEmpty rejects 0, the default value.
        RuleFor(c => c.Code)
            .NotEmpty().WithMessage(translate.GetValue("کد نقش سازمان وارد نشده است"))
            .CustomAsync(async (code, context, token) =>
            {
                // Both checks run even when the first fails, so one command can collect two
                // failures.
                if (!await work.RoleRepository.IsEntityExistsAsync(code))
                {
                    context.AddFailure(translate.GetValue("کد نقش نامعتبر است"));
                }

                if (await work.UserRepository.HasLinkRoleAsync(code))
                {
                    context.AddFailure(translate.GetValue("این نقش به کاربر اختصاص داده شده امکان حذف وجود ندارد"));
                }
            });
    }
}
