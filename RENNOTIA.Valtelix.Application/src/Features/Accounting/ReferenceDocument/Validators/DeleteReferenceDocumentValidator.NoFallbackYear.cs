/*
 * Blocks deletion of reference documents when no codes are given or when any of them is already
 * confirmed in the current fiscal year.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Accounting.ReferenceDocument.Commands;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.ReferenceDocument.Validators;

public class DeleteReferenceDocumentValidator : AbstractValidator<DeleteReferenceDocumentCommand>
{
    public DeleteReferenceDocumentValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, ITokenHelper tokenHelper)
    {
        // The unit of work is fetched once, when the validator is built, and the async rule below
        // uses that same instance every time it runs.
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        RuleFor(c => c.Codes).NotEmpty().WithMessage(translate.NoDocumentSelectedForOperation);

        RuleFor(c => c).CustomAsync(async (command, context, token) =>
        {
            short currentYear = tokenHelper.LoginInfo.CurrentYear.ToShort();

            // One repository check covers every code, so a single confirmed document fails the
            // whole request with the translated message.
            if (await unitOfWork.ReferenceDocumentRepository.IsConfirmedAsync(currentYear, command.Codes))
            {
                context.AddFailure(translate.GetValue("تعدادی از اسناد مرجع تایید شده اند امکان حذف وجود ندارد"));
            }
        });
    }
}
