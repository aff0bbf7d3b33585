/*
 * Validates an order-creation command: the shared ordering rules are included first, then a custom
 * rule rejects a delivery order whose delivery date falls in an earlier year than the current
 * local year.
 */
using FluentValidation;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Enums.Restaurant;
using RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Commands;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Validators;

public class CreateOrderingValidator : AbstractValidator<CreateOrderingCommand>
{
    public CreateOrderingValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, IMediator mediator, ITokenHelper tokenHelper)
    {
        Include(new OrderingValidator(unitOfWorkContext, translate, mediator,  tokenHelper));
        
        RuleFor(s => s).CustomAsync(async (command, context, token) =>
        {
            // The delivery-date check applies only to the delivery sale model and is skipped when
            // no delivery details or no date are given.
            if (command.SaleModelCode == (short)DefaultSaleModel.Delivery) //آنلاین
            {
                if (command.DeliveryOrdering?.DeliveryDateTime is not null && command.DeliveryOrdering.DeliveryDateTime?.Year < DateTime.Now.Year)
                {
                    context.AddFailure(translate.GetValue("زمان تحویل نمی تواند مربوط به گذشته باشد."));
                }
            }
        });
    }
}
