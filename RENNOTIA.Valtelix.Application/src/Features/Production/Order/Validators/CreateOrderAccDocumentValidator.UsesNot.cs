/*
 * Checks a request to create accounting documents for production cards. The serial list must not
 * be empty. The cards are then loaded with the flag set to false, the opposite of the lookup that
 * deletion uses. If nothing comes back, one failure says the cards already have an accounting
 * document, and the check stops. Otherwise, every loaded card must be both certain and completed.
 * Each card adds its own failures naming its serial, so one card can add two.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Production.Order.Commands;
using RENNOTIA.Shared.Common.Exceptions;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Production.Order.Validators;

public class CreateOrderAccDocumentValidator : AbstractValidator<CreateOrderAccDocumentCommand>
{
    public CreateOrderAccDocumentValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        RuleFor(c => c.Serials).NotEmpty()
            .WithMessage(translate.GetValue("سریال کارت تولید وارد نشده است"));

        RuleFor(c => c).CustomAsync(async (command, context, token) =>
        {
            var unitOfWork = unitOfWorkContext.GetUnitOfWork();
            var order = await unitOfWork.OrderRepository.GetLitesAsync(command.Serials, false);
            // An empty lookup is reported once, and the early return skips the per-card loop.
            if (order.Any().Not())   
            {
                context.AddFailure(translate.GetValue("کارت های تولید دارای سند حسابداری می باشند"));
                return;
            }
            foreach (var item in order)
            {
                // These two checks are independent, so a card that is neither certain nor
                // completed yields two messages.
                if (item.IsCertained.Not())
                    context.AddFailure(string.Format(
                        translate.GetValue("کارت تولید به سریال {0} در وضعیت غیر قطعی قرار دارد امکان ثبت سند حسابداری وجود ندارد"),
                        item.Serial));
                if (item.IsCompleted.Not())
                    context.AddFailure(string.Format(
                        translate.GetValue("کارت تولید به سریال {0} در وضعیت ناتمام قرار دارد امکان ثبت سند حسابداری وجود ندارد"),
                        item.Serial));
            }
        });
    }
}
