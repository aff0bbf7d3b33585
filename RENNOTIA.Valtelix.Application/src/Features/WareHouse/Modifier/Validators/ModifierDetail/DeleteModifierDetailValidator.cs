/*
 * Guards deletion of one modifier detail with two asynchronous checks. Both read through a unit of
 * work fetched once in the constructor and captured by the two rules. Deletion is refused when the
 * detail has a link found by HasLinkFactorAsync, and when its modifier has exactly one detail.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.WareHouse.Modifier.Commands.ModifierDetail;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.Modifier.Validators.ModifierDetail
{
    public class DeleteModifierDetailValidator : AbstractValidator<DeleteModifierDetailCommand>
    {
        public DeleteModifierDetailValidator(ITranslate translate, IUnitOfWorkContext unitOfWorkContext)
        {
            IUnitOfWork unitOfWork = unitOfWorkContext.GetUnitOfWork();

            RuleFor(s => s)
                .CustomAsync(async (command, context, token) =>
                {
                    long code = command.ModifierDetailCode;
                    // HasLinkFactorAsync is given the detail's code, not the parent modifier's
                    // code.
                    bool hasLink = await unitOfWork.ModifierRepository.HasLinkFactorAsync(code);
                    if (hasLink)
                    {
                        context.AddFailure(translate.GetValue("سفارشی ساز مورد نظر شما در یک یا چند فاکتور استفاده شده است، نمی توان آن را حذف کرد"));
                    }
                });

            RuleFor(s => s)
                .CustomAsync(async (command, context, token) =>
                {
                    var modifiers = await unitOfWork.ModifierRepository.GetDetailsAsync(command.ModifierCode);
                    // One detail on the modifier fails the rule; two or more pass, and so does
                    // none. For example, three details leave two after deletion.
                    var hasOnlyOneModifier = modifiers.Count() == 1;
                    if (hasOnlyOneModifier)
                    {
                        context.AddFailure(translate.GetValue("باید حداقل یک سفارشی ساز باقی بماند."));
                    }
                });
        }
    }
}
