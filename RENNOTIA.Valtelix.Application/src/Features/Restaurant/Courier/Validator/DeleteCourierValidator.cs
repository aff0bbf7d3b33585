/*
 * Blocks deleting a courier that has send history. The rule loads the courier by code, asks the
 * repository whether its correspondent code has any assigned order, and adds a translated failure
 * if one exists.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Features.Restaurant.Courier.Commands;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Courier.Validator;

public class DeleteCourierValidator : AbstractValidator<DeleteCourierCommand>
{
    public DeleteCourierValidator(IUnitOfWorkContext unitOfWorkContext,
        ITranslate translate)
    {
        // The unit of work is fetched once at construction and captured by the rule, rather than
        // fetched on each validation run as in the create validator.
        IUnitOfWork unitOfWork = unitOfWorkContext.GetUnitOfWork();

        var response = RuleFor(s => s).CustomAsync(async (command, context, token) =>
        {
            var category = await unitOfWork.CourierRepository.GetAsync(command.Code);

            var hasOrder = await unitOfWork.CourierRepository.HasAnyAssignedOrder(category.CorrespondentCode);
            if (hasOrder)
            {
                context.AddFailure(translate.GetValue("به دلیل وجود تاریخچه ارسال برای پیک مورد نظر، امکان حذف وجود ندارد"));
            }
        });
    }
}
