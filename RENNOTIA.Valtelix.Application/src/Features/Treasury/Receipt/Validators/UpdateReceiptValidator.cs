/*
 * Validates an update-receipt command: it requires a serial to identify the document, then applies
 * the shared receipt rules.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Treasury.Receipt.Command;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Receipt.Validators;
public class UpdateReceiptValidator : AbstractValidator<UpdateReceiptCommand>
{
    public UpdateReceiptValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();


        // NotEmpty rejects the default value, so a serial of 0 fails with the translated message.
        RuleFor(c => c.Serial).NotEmpty()
                 .WithMessage(translate.GetValue("سریال سند خزانه وارد نشده است"));
        Include(new ReceiptValidator(unitOfWorkContext, translate));
    }
}
