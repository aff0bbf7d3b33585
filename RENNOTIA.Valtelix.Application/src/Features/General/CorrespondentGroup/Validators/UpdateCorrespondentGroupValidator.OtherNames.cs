/*
 * Validates a correspondent group update through three rules: the shared non-empty name rule, a
 * positive code, and a name not used by any other group.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.General.CorrespondentGroup.Commands;
using FluentValidation;

namespace RENNOTIA.Valtelix.Application.Features.General.CorrespondentGroup.Validators;
public class UpdateCorrespondentGroupValidator : AbstractValidator<UpdateCorrespondentGroupCommand>
{
	public UpdateCorrespondentGroupValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
	{

		Include(new CorrespondentGroupValidator(translate));

        // DependentRules makes the duplicate-name check run only after the code passes
        // GreaterThan(0).
        RuleFor(c => c.Code).Cascade(CascadeMode.Stop).GreaterThan(0).WithMessage(translate.CustomerGroupCodeNotEntered).DependentRules(() =>
        {
            RuleFor(c => c).CustomAsync(async (command, context, token) =>
            {


                var customerGroups = await unitOfWorkContext.GetUnitOfWork().CorrespondentGroupRepository.GetAllAsync(null, null, -1);


                //بررسی وجود نام گروه مشتری/تامین کننده با نام گروه ورودی
                if (customerGroups.Result.Any(x => x.Name == command.Name && x.Code != command.Code))
                {
                    // A group keeping its own name passes, because its code is excluded. Renaming
                    // group 5 to a name held by group 7 fails.
                    context.AddFailure(translate.EnteredCustomerGroupNameIsDuplicateAndAlreadyRegisteredInSystem);
                }
            });

        });
	}
}
