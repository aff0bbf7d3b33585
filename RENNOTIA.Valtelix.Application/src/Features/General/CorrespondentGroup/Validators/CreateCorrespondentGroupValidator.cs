/*
 * Checks a new correspondent group. It adds the shared non-empty name rule, then loads the group
 * list and rejects a code that is already used. It also rejects a name already held by a group
 * with a different code. Both failures can be reported in the same run.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.CorrespondentGroup;
using RENNOTIA.Valtelix.Application.Features.General.CorrespondentGroup.Commands;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;
namespace RENNOTIA.Valtelix.Application.Features.General.CorrespondentGroup.Validators;

public class CreateCorrespondentGroupValidator : AbstractValidator<CreateCorrespondentGroupCommand>
{
    public CreateCorrespondentGroupValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        Include(new CorrespondentGroupValidator(translate));

        RuleFor(c => c)
            .CustomAsync(async (command, context, token) =>
            {
                // The list is fetched on every validation run and searched in memory.
                var result = await unitOfWorkContext.GetUnitOfWork().CorrespondentGroupRepository
                    .GetAllAsync(null, null, -1);
                if (result.Result.Any(x => x.Code == command.Code.ToLong(-1)))
                {
                    context.AddFailure(translate.EnteredCustomerGroupCodeIsDuplicate);
                }

                // Groups with the same code are excluded, so if one group matches both code and
                // name, only the duplicate-code failure is added.
                if (result.Result.Any(x => x.Name == command.Name && x.Code != command.Code.ToLong(-1)))
                {
                    context.AddFailure(translate.EnteredCustomerGroupNameIsDuplicateAndAlreadyRegisteredInSystem);
                }
            });
    }
}
