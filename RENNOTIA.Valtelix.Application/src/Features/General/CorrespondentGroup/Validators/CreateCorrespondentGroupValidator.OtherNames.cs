/*
 * Validates a new correspondent group. It applies the shared non-empty name rule, then loads the
 * group list once through GetAllAsync. It adds one failure when the entered code is already taken
 * and another when a different group already uses the name.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.General.CorrespondentGroup.Commands;
using FluentValidation;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.General.CorrespondentGroup.Validators;
public class CreateCorrespondentGroupValidator : AbstractValidator<CreateCorrespondentGroupCommand>
{
	public CreateCorrespondentGroupValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
	{
		Include(new CorrespondentGroupValidator(translate));
		RuleFor(c=>c).CustomAsync(async(CreateCorrespondentGroupCommand command, ValidationContext<CreateCorrespondentGroupCommand> context, CancellationToken token) => {



            // One list serves both checks below, so the repository is queried once per validation.
            var correspondentGroups = await unitOfWorkContext.GetUnitOfWork().CorrespondentGroupRepository.GetAllAsync(null, null, -1);

            //بررسی وجود کد گروه مشتری/تامین کننده با کد ورودی
            if (correspondentGroups.Result.Any(x => x.Code == command.Code.ToLong(-1)))
            {
                context.AddFailure(translate.EnteredCustomerGroupCodeIsDuplicate);
            }

            //بررسی وجود نام گروه مشتری/تامین کننده با نام گروه ورودی
            if (correspondentGroups.Result.Any(x => x.Name == command.Name && x.Code != command.Code.ToLong(-1)))
            {
                // A group with the same name and the entered code is skipped here, since that case
                // already fails the code check above. A new code with an existing name fails only
                // this check.
                context.AddFailure(translate.EnteredCustomerGroupNameIsDuplicateAndAlreadyRegisteredInSystem);
            }
        });
	}
}
