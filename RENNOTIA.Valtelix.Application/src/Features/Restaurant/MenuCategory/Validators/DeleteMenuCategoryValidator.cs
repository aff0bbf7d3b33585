/*
 * Validates DeleteMenuCategoryCommand: Code must be non-zero, the category must exist, and it must
 * have no products.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Restaurant.MenuCategory.Commands;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.MenuCategory.Validators
{
    public class DeleteMenuCategoryValidator : AbstractValidator<DeleteMenuCategoryCommand>
    {
        public DeleteMenuCategoryValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            // Resolved once when the validator is built and captured by the async rule below.
            var unitOfWork = unitOfWorkContext.GetUnitOfWork();

            // For a short, NotEmpty rejects 0. The custom rule is a separate rule, so by default
            // it also runs and can add a second failure when the code is 0.
            RuleFor(c => c.Code).NotEmpty().WithMessage(translate.GetValue("کد منو وارد نشده است"));

            RuleFor(c => c).CustomAsync(async (command, context, token) =>
            {
                var entity = await unitOfWork.MenuCategoryRepository.GetAsync(command.Code);
                // A returned entity with Code 0 is treated like a missing one; the return skips
                // the product check, so only one failure is reported.
                if (entity == null || entity.Code == 0)
                {
                    context.AddFailure(translate.GetValue("منو وجود ندارد"));
                    return;
                }

                // Any linked product blocks the deletion.
                if (entity == null || entity.Products.Any())
                    context.AddFailure(translate.GetValue("برای منو انتخاب شده محصول وجود دارد و امکان حذف نیست"));

            });

        }
    }
}
