/*
 * Validates order creation commands. It reuses every OrderingValidator rule and adds one
 * creation-only check that rejects a delivery time in the past when the sale model code is 1.
 */
using System;
using FluentValidation;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Commands;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Validators
{
    public class CreateOrderingValidator : AbstractValidator<CreateOrderingCommand>
    {
        public CreateOrderingValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate,
            IMediator mediator,
            ITokenHelper tokenHelper)
        {
            // The shared rules come first, so their checks on sale-model access, invoice charges
            // and reserve hours also apply here.
            Include(new OrderingValidator(unitOfWorkContext, translate, mediator, tokenHelper));

            RuleFor(s => s).CustomAsync(async (command, context, token) =>
            {
                // Only sale model code 1 is checked. It is compared with the server's local clock,
                // so a delivery time one minute ago fails and one minute ahead passes.
                if (command.SaleModelCode == 1 && command.DeliveryOrdering.DeliveryDateTime<DateTime.Now)
                {
                    context.AddFailure(translate.GetValue($"زمان تحویل نمی تواند مربوط به گذشته باشد."));
                }
            });
        }
    }
}
