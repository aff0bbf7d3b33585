/*
 * Validates UpdateGroupAccountCommand with FluentValidation. It first includes the shared
 * GroupAccountValidator rules, then adds an async rule that adds a translated failure when the
 * command's code does not match an existing group account.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Accounting.GroupAccount.Commands;
using RENNOTIA.Valtelix.Application.Features.Accounting.GroupAccount.Validators;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.GroupAccount.Validators
{
    public class UpdateGroupAccountValidator : AbstractValidator<UpdateGroupAccountCommand>
    {
        public UpdateGroupAccountValidator(IUnitOfWorkContext unitOfWorkContext,
                                           ITranslate translate)
        {
            // The unit of work is fetched once, when the validator is built, and the async rule
            // captures it, so every validation by this instance uses the same unit of work.
            var unitOfWork = unitOfWorkContext.GetUnitOfWork();

            // The included rules run together with the code rule below, so both sets of failures
            // are reported.
            Include(new GroupAccountValidator(translate));

            RuleFor(c => c.Code)
                .CustomAsync(async (code, context, token) =>
                {
                    // A failure is added instead of throwing, so a missing code comes back as a
                    // validation error carrying the translated message.
                    if (!await unitOfWork.GroupAccountRepository.IsEntityExistsAsync(code))
                    {
                        context.AddFailure(translate.GetValue("کد گروه حساب نامعتبر است"));
                    }
                });
        }
    }
}
