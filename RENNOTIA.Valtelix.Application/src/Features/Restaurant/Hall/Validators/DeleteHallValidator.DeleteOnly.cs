/*
 * Validates a hall delete command. A synchronous rule requires a non-empty code. An async rule
 * then uses the hall and ordering repositories to check that the hall exists, has no linked tables
 * and has no linked orders, adding a translated failure for each check that fails.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Restaurant.Hall.Commands;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Hall.Validators;

public class DeleteHallValidator : AbstractValidator<DeleteHallCommand>
{
    public DeleteHallValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        // The unit of work is taken once, when the validator is built, and the async rule captures
        // it. Every validation run by this instance therefore uses that same unit of work.
        IUnitOfWork unitOfWork = unitOfWorkContext.GetUnitOfWork();

        RuleFor(c => c.Code).NotEmpty()
            .WithMessage(translate.GetValue("کد سالن وارد نشده است"));
        // Because this rule is async, the validator must be run with ValidateAsync. All three
        // checks run even after one fails, so up to three failures are reported together.
        RuleFor(c => c).CustomAsync(async (command, context, token) =>
        {
            if ((await unitOfWork.HallRepository.IsEntityExistAsync(command.Code)).Not())
            {
                context.AddFailure(translate.GetValue("سالن وجود ندارد"));
            }

            if (await unitOfWork.HallRepository.HasLinkTableAsync(command.Code))
            {
                context.AddFailure(translate.GetValue("برای سالن انتخاب شده، چندین میز تعریف شده، برای حذف ابتدا بایستی از طریق ویرایش چیدمان سالن، میزها را حذف کنید"));
            }

            if (await unitOfWork.OrderingRepository.HasLinkHallAsync(command.Code))
            {
                context.AddFailure(translate.GetValue("برای سالن انتخاب شده، سفارش ثبت شده است امکان حذف وجود ندارد"));
            }
        });
    }
}
