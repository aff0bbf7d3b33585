/*
 * Checks an update to a modifier. It requires a code, rejects detail names used more than once,
 * runs ModifierDetailParamDtoValidator on each detail, and adds the rules of ModifierValidator.
 * Every failure from these rules is reported together.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.WareHouse.Modifier.Commands;
using RENNOTIA.Valtelix.Application.Features.WareHouse.Modifier.Queries;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.Modifier.Validators;

public class UpdateModifierValidator : AbstractValidator<UpdateModifierCommand>
{
    public UpdateModifierValidator(ITranslate translate,
        IUnitOfWorkContext unitOfWorkContext)
    {
        unitOfWorkContext.GetUnitOfWork();

        RuleFor(c => c.Code)
            .NotEmpty().WithMessage(translate.GetValue("کد سفارشی ساز وارد نشده است"));

        RuleFor(s => s)
            .Custom((command, context) =>
                {
                    // Details are grouped by Name and any group larger than one fails; for names
                    // {A, B, A}, group A has two entries, so the command is rejected. Null Details
                    // skips this check.
                    if (command.Details != null && command.Details.GroupBy(n => n.Name)
                        .Where(n => n.Count() > 1)
                        .Select(g => g.Key)
                        .ToList().Any())
                        context.AddFailure(translate.GetValue("نام تکراری در سفارشی ساز ها مجاز نمی باشد."));
                }
            );

        RuleForEach(x => x.Details)
            .SetValidator(new ModifierDetailParamDtoValidator());


        // Include brings ModifierValidator's rules into this validator so they run together with
        // the rules above.
        Include(new ModifierValidator(translate));
    }
}
