/*
 * Validates an UpdateGroupAccountCommand. It includes the shared GroupAccountValidator rules, then
 * adds an async rule that records a localized failure when the repository reports no group account
 * with the command's Code.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Accounting.GroupAccount.Commands;
using RENNOTIA.Valtelix.Application.Features.Accounting.GroupAccount.Validators;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.GroupAccount.Validators;
public class UpdateGroupAccountValidator : AbstractValidator<UpdateGroupAccountCommand>
{
    public UpdateGroupAccountValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        // The unit of work is fetched once, when the validator is built, and the async rule
        // captures it, so every validation run by this instance uses that same unit of work.
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        Include(new GroupAccountValidator(translate));

        RuleFor(c => c.Code)
            .CustomAsync(async (code, context, token) =>
            {
                // The rule adds a failure instead of throwing, so it is reported alongside any
                // failures from the included rules.
                if (!await unitOfWork.GroupAccountRepository.IsEntityExistsAsync(code))
                    context.AddFailure(translate.GetValue("کد گروه حساب نامعتبر است"));
            });
    }
}
