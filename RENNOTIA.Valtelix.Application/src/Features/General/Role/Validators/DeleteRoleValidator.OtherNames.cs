/*
 * Validates a role delete. The code must be non-zero, must name an existing role, and must not be
 * assigned to any user. The unit of work is taken once when the validator is built and is used by
 * the async check.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.General.Role.Commands;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.General.Role.Validators;

public class DeleteRoleValidator : AbstractValidator<DeleteRoleCommand>
{
    public DeleteRoleValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();
        RuleFor(c => c.Code)
            .NotEmpty()
                .WithMessage(translate.GetValue("کد نقش سازمان وارد نشده است"))
            .CustomAsync(async (code, context, token) =>
            {
                // Both checks run independently, so one code can collect two failures. Under the
                // default cascade, a code of 0 still reaches this check after failing NotEmpty.
                if ((await unitOfWork.RoleRepository.IsEntityExistsAsync(code)).Not())
                {
                    context.AddFailure(translate.GetValue("کد نقش نامعتبر است"));
                }

                if (await unitOfWork.UserRepository.HasLinkRoleAsync(code))
                {
                    context.AddFailure(translate.GetValue("این نقش به کاربر اختصاص داده شده امکان حذف وجود ندارد"));
                }
            });
    }
}
