/*
 * Blocks deletion of a menu category that does not exist or still has products. After the
 * non-empty Code check, an async rule loads the category. A null result or a Code of 0 adds one
 * failure and stops; otherwise, any entry in Products adds a different failure.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Restaurant.MenuCategory.Commands;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.MenuCategory.Validators;

public class DeleteMenuCategoryValidator : AbstractValidator<DeleteMenuCategoryCommand>
{
    public DeleteMenuCategoryValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        RuleFor(c => c.Code)
            .NotEmpty().WithMessage(translate.GetValue("کد منو وارد نشده است"));

        RuleFor(c => c).CustomAsync(async (command, context, token) =>
        {
            var model = await unitOfWork.MenuCategoryRepository.GetAsync(command.Code);
            if (model == null || model.Code == 0)
            {
                context.AddFailure(translate.GetValue("منو وجود ندارد"));
                // Returning here keeps the Products check from running on a model that was not
                // found.
                return;
            }

            if (model == null || model.Products.Any())
            {
                context.AddFailure(translate.GetValue("برای منو انتخاب شده محصول وجود دارد و امکان حذف نیست"));
                return;
            }
        });
    }
}
