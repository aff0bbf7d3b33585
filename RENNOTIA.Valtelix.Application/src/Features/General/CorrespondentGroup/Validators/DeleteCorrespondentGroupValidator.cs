/*
 * Validates deleting a correspondent group: the code must be positive, and the group must not be
 * linked to any correspondent.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.General.CorrespondentGroup.Commands;
using FluentValidation;

namespace RENNOTIA.Valtelix.Application.Features.General.CorrespondentGroup.Validators;
public class DeleteCorrespondentGroupValidator : AbstractValidator<DeleteCorrespondentGroupCommand>
{
    public DeleteCorrespondentGroupValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        // The unit of work is taken once, when the validator is built, and is reused by the async
        // rule.
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();
        // CascadeMode.Stop ends validation at a code of 0 or less, so the link lookup runs only
        // for positive codes.
        RuleFor(c => c.Code).Cascade(CascadeMode.Stop).GreaterThan(0).WithMessage(translate.CustomerGroupCodeNotEntered)
            .CustomAsync(async (code,context,token)=>
            {

                var hasLinkCorrespondentGroup = await unitOfWork.CorrespondentRepository.HasLinkCorrespondentGroupAsync(code);
                if (hasLinkCorrespondentGroup)
                {
                    context.AddFailure(translate.CustomerGroupHasAlreadyUse_DeleteImpossible);
                }
            });
    }
}
