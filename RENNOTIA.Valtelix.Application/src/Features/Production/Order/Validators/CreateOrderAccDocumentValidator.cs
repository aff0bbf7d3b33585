/*
 * Validates a request to create the accounting document for production cards. The serial list must
 * not be empty, and an async rule loads the cards for those serials through the order repository,
 * passing false. It rejects the request if nothing comes back, or if any returned card is not
 * certain or not completed. Each message goes through translate, and per-card messages get the
 * card's serial inserted at {0}.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Production.Order.Commands;
using Utils;
using FluentValidation;

namespace RENNOTIA.Valtelix.Application.Features.Production.Order.Validators;

#region
/// <summary>
/// Validator جهت بررسی اعتبار درخواست جدید سند حسابداری کارت تولید
/// </summary>
public class CreateOrderAccDocumentValidator : AbstractValidator<CreateOrderAccDocumentCommand>
{
    public CreateOrderAccDocumentValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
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
                    .GetLitesAsync(command.Serials, false);
                // An empty result gets the single message that the cards already have accounting
                // documents, and the return skips the per-card loop.
                if (!orders.Any())
                {
                    context.AddFailure(translate.GetValue("کارت های تولید دارای سند حسابداری می باشند"));
                    return;
                }
                // Both checks run for every card, so one card can add two failures and every
                // failing card is listed, not only the first.
                foreach (var order in orders)
                {
                    // بررسی قطعی بودن کارت تولید
                    if (!order.IsCertained)
                        context.AddFailure(string.Format(translate.GetValue("کارت تولید به سریال {0} در وضعیت غیر قطعی قرار دارد امکان ثبت سند حسابداری وجود ندارد"), order.Serial));
                    if (!order.IsCompleted)
                        context.AddFailure(string.Format(translate.GetValue("کارت تولید به سریال {0} در وضعیت ناتمام قرار دارد امکان ثبت سند حسابداری وجود ندارد"), order.Serial));
                }
            });
    }
}
#endregion
