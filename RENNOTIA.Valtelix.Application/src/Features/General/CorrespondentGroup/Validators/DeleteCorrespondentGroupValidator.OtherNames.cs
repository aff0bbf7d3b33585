/*
 * Blocks deleting a correspondent group whose code is not positive or which correspondents still
 * link to. CascadeMode.Stop makes a code of 0 or less fail with the "code not entered" message and
 * skip the link check, so no repository query runs for it.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.General.CorrespondentGroup.Commands;
namespace RENNOTIA.Valtelix.Application.Features.General.CorrespondentGroup.Validators;

public class DeleteCorrespondentGroupValidator : AbstractValidator<DeleteCorrespondentGroupCommand>
{
    public DeleteCorrespondentGroupValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        // The unit of work is resolved once, when the validator is built, and the async rule
        // captures it; the create and update validators resolve theirs inside each run.
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();
        RuleFor(c => c.Code).Cascade(CascadeMode.Stop).GreaterThan(0).WithMessage(translate.CustomerGroupCodeNotEntered)
            .CustomAsync(async (code, context, token) =>
            {
                var validateEmployeeGroup =
                    await unitOfWork.CorrespondentRepository.HasLinkCorrespondentGroupAsync(code);
                // A group still linked to any correspondent yields a failure instead of letting
                // the delete proceed.
                if (validateEmployeeGroup)
                {
                    context.AddFailure(translate.CustomerGroupHasAlreadyUse_DeleteImpossible);
                }
            });
    }
}
