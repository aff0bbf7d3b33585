/*
 * Requires both the production card serial and the cost code before a direct cost is removed from
 * an order. Each missing field adds its own message.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Features.Production.Order.Commands;

namespace RENNOTIA.Valtelix.Application.Features.Production.Order.Validators;

public class DeleteOrderCostValidator : AbstractValidator<DeleteOrderCostCommand>
{
    public DeleteOrderCostValidator(ITranslate translate)
    {
        RuleFor(c => c.OrderSerial).NotEmpty()
            .WithMessage(translate.GetValue("سریال کارت تولید وارد نشده است"));

        RuleFor(c => c.Code).NotEmpty()
            .WithMessage(translate.GetValue("کد هزینه وارد نشده است"));
    }
}
