/*
 * Validates a DeleteMenuCommand before it runs. The code must be non-empty, and an async rule then
 * loads the menu with its categories, and afterwards its products, through one unit of work.
 * Deletion is refused with a translated message when the menu is missing, still has categories, or
 * still has products.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Restaurant.Menu.Commands;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Menu.Validators;

public class DeleteMenuValidator : AbstractValidator<DeleteMenuCommand>
{
    public DeleteMenuValidator(IUnitOfWorkContext unitOfWorkContext,ITranslate translate)
    {
        // Fetched once at construction and captured by the async rule below, so every check in one
        // validation uses the same unit of work.
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();
        RuleFor(c => c.Code)
            .NotEmpty().WithMessage(translate.GetValue("کد منو وارد نشده است"));

        // Each failure returns early, so a missing menu is not checked for categories, and a menu
        // with categories is never queried for products.
        RuleFor(c => c)
            .CustomAsync(async (command, context, token) =>
            {
                var getMenu = await  unitOfWork.MenuRepository.GetMenuIncludeCategoryAsync(command.Code);
                // A returned menu whose Code is 0 is treated the same as no menu.
                if (getMenu == null || getMenu.Code ==0)
                {
                    context.AddFailure( translate.GetValue("منو وجود ندارد"));
                    return;
                }

                if (getMenu == null || getMenu.Categories.Any())
                {
                    context.AddFailure( translate.GetValue("برای منو انتخاب شده دسته بندی وجود دارد و امکان حذف نیست"));
                    return;
                }
                // Null filter and sort with page number -1; the rule then tests whether the Result
                // list has any entry.
                var existProduct = await unitOfWork.MenuRepository.GetProductByMenuAsync(command.Code, null, null, -1);
                if (existProduct == null || existProduct.Result.Any())
                {
                    context.AddFailure( translate.GetValue("برای منو انتخاب شده محصول تخصیص داده شده است و امکان حذف نیست"));
                }
            });
   
    }
}
