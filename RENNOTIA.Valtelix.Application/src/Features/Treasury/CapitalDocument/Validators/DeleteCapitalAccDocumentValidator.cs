/*
 * Validates deleting the accounting documents of capital documents. It requires that at least one
 * accounting document number exists for the given serials in the logged-in user's current fiscal
 * year.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Treasury.CapitalDocument.Commands;
using System.Linq;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.CapitalDocument.Validators;
public class DeleteCapitalAccDocumentValidator : AbstractValidator<DeleteCapitalAccDocumentCommand>
{
    public DeleteCapitalAccDocumentValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, ITokenHelper tokenHelper)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();
        // Read once, when the validator is constructed, and converted with ToShort for the
        // repository call.
        var fiscalYear = tokenHelper.LoginInfo.CurrentYear.ToShort();
        RuleFor(c => c)
            .NotEmpty()
            .WithMessage(translate.SerialDocumentNotEnteredCorrectly)
            .CustomAsync(async (command, context, token) =>
            {
                var hasAccDocument = (await unitOfWork.CapitalDocumentRepository.GetAccDocumentNumbersAsync(command.Serials, fiscalYear)).Any();
                // Passes as soon as any serial has an accounting number. Serials without one do
                // not fail on their own.
                if (!hasAccDocument)
                {
                    context.AddFailure(translate.GetValue("هیچ سند حسابداری برای اسناد داده شده وجود ندارد"));
                }
            });
    }
}
