/*
 * Checks an edit to a correspondent group. It adds the shared name rule and requires a code above
 * zero. Only when that code rule passes does DependentRules run the name check, which loads all
 * groups and rejects a name held by another group.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.General.CorrespondentGroup.Commands;
namespace RENNOTIA.Valtelix.Application.Features.General.CorrespondentGroup.Validators;

public class UpdateCorrespondentGroupValidator : AbstractValidator<UpdateCorrespondentGroupCommand>
{
    public UpdateCorrespondentGroupValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        Include(new CorrespondentGroupValidator(translate));
        RuleFor(c => c.Code).Cascade(CascadeMode.Stop).GreaterThan(0).WithMessage(translate.CustomerGroupCodeNotEntered)
            .DependentRules(() =>
            {
                RuleFor(command => command).CustomAsync(async (command, context, token) =>
                {
                    var result = await unitOfWorkContext.GetUnitOfWork().CorrespondentGroupRepository
                        .GetAllAsync(null, null, -1);
                    // Example: keeping group 5's own current name passes because group 5 is
                    // excluded, while taking the name of group 7 fails.
                    if (result.Result.Any(x => x.Name == command.Name && x.Code != command.Code))
                    {
                        context.AddFailure(translate.EnteredCustomerGroupNameIsDuplicateAndAlreadyRegisteredInSystem);
                    }
                });
            });
    }
}
