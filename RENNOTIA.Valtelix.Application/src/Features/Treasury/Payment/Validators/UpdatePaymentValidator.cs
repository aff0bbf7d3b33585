/*
 * Validates an update-payment command. Serial must be non-empty, which for a long rejects 0. The
 * shared PaymentValidator item rules are then applied.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Treasury.Payment.Command;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Payment.Validators;

public class UpdatePaymentValidator : AbstractValidator<UpdatePaymentCommand>
{
    public UpdatePaymentValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        IUnitOfWork unitOfWork = unitOfWorkContext.GetUnitOfWork();

        RuleFor(c => c.Serial).NotEmpty().WithMessage(translate.GetValue("سریال سند خزانه وارد نشده است"));

        // Including the shared validator compiles only because UpdatePaymentCommand is assignable
        // to PaymentParamDto.
        Include(new PaymentValidator(unitOfWorkContext, translate));
    }
}
