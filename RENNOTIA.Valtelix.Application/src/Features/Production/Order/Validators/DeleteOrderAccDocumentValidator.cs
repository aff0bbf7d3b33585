/*
 * Validates removal of the accounting document of production cards. Serials must be given, and
 * loading those cards through the order repository with true must return at least one card.
 * Otherwise the request fails with the message that the cards have no accounting document.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Production.Order.Commands;
using Utils;
using FluentValidation;

namespace RENNOTIA.Valtelix.Application.Features.Production.Order.Validators;

#region
/// <summary>
/// Validator جهت بررسی اعتبار درخواست حذف سند حسابداری کارت تولید
/// </summary>
public class DeleteOrderAccDocumentValidator : AbstractValidator<DeleteOrderAccDocumentCommand>
{
    public DeleteOrderAccDocumentValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        RuleFor(c => c.Serials)
            .NotEmpty()
            .WithMessage(translate.GetValue("سریال کارت تولید وارد نشده است"));

        RuleFor(c => c)
            .CustomAsync(async (command, context, token) =>
            {
                //بررسی ثبت سند حسابداری برای کارت تولید
                var orders = await unitOfWorkContext.GetUnitOfWork()
                    .OrderRepository
                    .GetLitesAsync(command.Serials, true);
                // Only an empty result fails, so if some serials match and others do not, no
                // failure is added.
                if (!orders.Any())
                    context.AddFailure(translate.GetValue("کارت های تولید دارای سند حسابداری نمی باشند"));
            });
    }
}
#endregion
