/*
 * Blocks deletion of a courier that has any assigned order. The async rule loads the courier by
 * the command's code, then asks the repository whether that courier's correspondent code has
 * assigned orders, and adds a translated failure if it does.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Restaurant.Courier.Commands;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Courier.Validator;
public class DeleteCourierValidator : AbstractValidator<DeleteCourierCommand>
{
    public DeleteCourierValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
		// The unit of work is taken once, when the validator is built, and the rule captures it,
		// so every validation run on this instance uses that same unit of work.
		var unitOfWork = unitOfWorkContext.GetUnitOfWork();
		RuleFor(s => s).CustomAsync(  async (command, context, token) =>
        {
			// CorrespondentCode is read from this result without a null check, so a code that
			// matches no courier makes the next line throw.
			var result = await unitOfWork.CourierRepository.GetAsync(command.Code);
			var hasTransportHistory = await unitOfWork.CourierRepository.HasAnyAssignedOrder(result.CorrespondentCode);
			if (hasTransportHistory)
			{
				context.AddFailure(translate.GetValue("به دلیل وجود تاریخچه ارسال برای پیک مورد نظر، امکان حذف وجود ندارد"));
			}
			return;

		});
    }

}
