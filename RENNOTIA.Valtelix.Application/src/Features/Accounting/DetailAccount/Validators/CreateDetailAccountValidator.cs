/*
 * Validates a command that creates a detail account, adding rules on top of the shared
 * `DetailAccountValidator` rules. It requires a group code that exists in the group repository,
 * and it rejects an explicitly given `Id` that is already taken, naming the existing account in
 * the message.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Accounting.DetailAccount.Commands;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.DetailAccount.Validators;

public class CreateDetailAccountValidator : AbstractValidator<CreateDetailAccountCommand>
{
    public CreateDetailAccountValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        Include(new DetailAccountValidator(unitOfWorkContext, translate));

        // `CascadeMode.Stop` means an empty group code reports only the missing-value message, and
        // the existence query is not run.
        RuleFor(c => c.GroupCode).
            Cascade(CascadeMode.Stop)
                                 .NotEmpty()
                                 .WithMessage(translate.GetValue("کد گروه تفصیل وارد نشده است"))
                                 .CustomAsync(async (groupCode, context, token) =>
                                 {
                                     if ((await unitOfWork.DetailAccountGroupRepository.IsEntityExistsAsync(groupCode)).Not())
                                     {
                                         context.AddFailure(translate.GroupEnteredInvalid);
                                     }
                                 });
        // The `When` at the end limits this rule to commands where `IsNotEmpty` holds for `Id`;
        // the `id!.Value` dereference depends on that guard.
        RuleFor(c => c.Id)
                   .CustomAsync(async (id, context, token) =>
                   {
                       var detailAccount = await unitOfWork.DetailAccountRepository.GetByIdAsync(id!.Value);
                       if (detailAccount is not null)
                       {
                           // The message includes both the requested `Id` and the name of the
                           // account that already uses it.
                           context.AddFailure(string.Format(translate.Format_TafsilWithlI_Name_AlreadyCreatedInSystem, id, detailAccount.Name));
                       }
                   })
                   .When(c => c.Id.IsNotEmpty());
    }
}
