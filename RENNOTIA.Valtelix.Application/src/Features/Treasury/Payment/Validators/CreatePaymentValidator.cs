/*
 * Validates a create-payment command by including the shared PaymentValidator rules. These apply
 * because the command derives from PaymentParamDto, and it adds no rules of its own.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Treasury.Payment.Command;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Payment.Validators;

public class CreatePaymentValidator : AbstractValidator<CreatePaymentCommand>
{
    public CreatePaymentValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        Include(new PaymentValidator(unitOfWorkContext, translate));
    }
}
