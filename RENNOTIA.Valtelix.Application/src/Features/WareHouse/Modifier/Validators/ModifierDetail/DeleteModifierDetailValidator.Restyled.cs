/*
 * Blocks deletion of a modifier detail in two cases, each reported as its own translated failure.
 * The first rule rejects a detail already linked to one or more factors. The second rule rejects
 * deleting when the modifier has only one detail left. Both rules share one unit of work, fetched
 * when the validator is built.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.WareHouse.Modifier.Commands.ModifierDetail;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.Modifier.Validators.ModifierDetail;

public class DeleteModifierDetailValidator : AbstractValidator<DeleteModifierDetailCommand>
{
    public DeleteModifierDetailValidator(ITranslate translate,
        IUnitOfWorkContext unitOfWorkContext)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        RuleFor(s => s)
            .CustomAsync(async (command, context, token) =>
                {
                    // The factor check uses the detail's code, not the parent modifier code.
                    if (await unitOfWork.ModifierRepository.HasLinkFactorAsync(command.ModifierDetailCode))
                        context.AddFailure(
                            translate.GetValue(
                                "سفارشی ساز مورد نظر شما در یک یا چند فاکتور استفاده شده است، نمی توان آن را حذف کرد"));
                }
            );


        RuleFor(s => s)
            .CustomAsync(async (command, context, token) =>
                {
                    // For a modifier with exactly one detail, the count is 1 and deletion is
                    // refused so the modifier keeps at least one detail; a count of 0 or 2 or more
                    // passes this rule.
                    if ((await unitOfWork.ModifierRepository.GetDetailsAsync(command.ModifierCode)).Count() == 1)
                        context.AddFailure(translate.GetValue("باید حداقل یک سفارشی ساز باقی بماند."));
                }
            );
    }
}
