/*
 * FluentValidation rules that decide whether a menu may be deleted. Code must be set, the menu
 * must exist, it must have no categories, and no products may be assigned to it. The unit of work
 * is taken once in the constructor and captured by the async rule. Each failed check adds one
 * message translated through ITranslate, and the async rule stops at its first failure.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Restaurant.Menu.Commands;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Menu.Validators
{
    public class DeleteMenuValidator : AbstractValidator<DeleteMenuCommand>
    {
        #region Constructors
        public DeleteMenuValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            IUnitOfWork unitOfWork = unitOfWorkContext.GetUnitOfWork();
            RuleFor(c => c.Code)
                .NotEmpty()
                .WithMessage(translate.GetValue("کد منو وارد نشده است"));
            RuleFor(c => c)
                .CustomAsync(async (command, context, token) =>
                {
                    var dto = await unitOfWork.MenuRepository.GetMenuIncludeCategoryAsync(command.Code);
                    // A null result and a result whose Code is 0 both count as a missing menu.
                    if (dto == null || dto.Code == 0)
                    {
                        context.AddFailure(translate.GetValue("منو وجود ندارد"));
                        return;
                    }
                    // The menu is loaded together with its categories, so any category at all
                    // blocks the delete.
                    if (dto != null && dto.Categories.Any())
                    {
                        context.AddFailure(translate.GetValue("برای منو انتخاب شده دسته بندی وجود دارد و امکان حذف نیست"));
                        return;
                    }

                    // Called with null filter and sort and page number -1; only whether any
                    // product comes back matters here.
                    var items = await unitOfWork.MenuRepository.GetProductByMenuAsync(command.Code, null, null, -1);
                    // A null result is treated the same as one that holds products, so the delete
                    // is refused in both cases.
                    if (items == null || items.Result.Any())
                    {
                        context.AddFailure(translate.GetValue("برای منو انتخاب شده محصول تخصیص داده شده است و امکان حذف نیست"));
                    }

                });
        }
        #endregion
    }
}
