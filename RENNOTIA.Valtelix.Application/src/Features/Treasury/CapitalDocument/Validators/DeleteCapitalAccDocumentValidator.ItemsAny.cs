/*
 * Rejects a request to delete the accounting documents of capital documents when the repository
 * finds no accounting document numbers for the given serials in the logged-in fiscal year.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Treasury.CapitalDocument.Commands;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.CapitalDocument.Validators;

public class DeleteCapitalAccDocumentValidator:AbstractValidator<DeleteCapitalAccDocumentCommand>
{
    public DeleteCapitalAccDocumentValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, ITokenHelper tokenHelper)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();
        // The year is read from the login info once, when the validator is constructed, not on
        // each validation.
        var fiscalYear = tokenHelper.LoginInfo.CurrentYear.ToShort(-1);

        // NotEmpty applies to the whole command object, not to Serials. The custom check passes
        // Serials and the year to the repository and fails only when nothing comes back.
        RuleFor(c => c).NotEmpty().WithMessage(translate.SerialDocumentNotEnteredCorrectly)
            .CustomAsync(async (command, context, token) =>
            {
                var items= await unitOfWork.CapitalDocumentRepository.GetAccDocumentNumbersAsync(command.Serials, fiscalYear);
                if (items.Any().Not())
                {
                    context.AddFailure(translate.GetValue("هیچ سند حسابداری برای اسناد داده شده وجود ندارد"));
                }
            });
    }
}
