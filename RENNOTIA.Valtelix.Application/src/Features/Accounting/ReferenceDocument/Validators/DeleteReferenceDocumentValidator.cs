/*
 * Validates a delete of reference documents. Codes must not be null or empty. An async rule asks
 * the repository whether the given codes in the token's fiscal year are confirmed, and if so adds
 * a translated failure that blocks the delete.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Enums.Accounting;
using RENNOTIA.Valtelix.Application.Features.Accounting.ReferenceDocument.Commands;
using System;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.ReferenceDocument.Validators;
public class DeleteReferenceDocumentValidator : AbstractValidator<DeleteReferenceDocumentCommand>
{
    public DeleteReferenceDocumentValidator(IUnitOfWorkContext unitOfWorkContext,
                                            ITranslate translate,
                                            ITokenHelper tokenHelper)
    {
        // The unit of work is taken once, when the validator is constructed, and the async rule
        // captures it for every validation this instance performs.
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        RuleFor(c => c.Codes)
            .NotEmpty()
            .WithMessage(translate.NoDocumentSelectedForOperation);

        // This rule is separate from the Codes rule, so with an empty Codes list the confirmation
        // check still runs and receives that empty list.
        RuleFor(c => c)
            .CustomAsync(async (command, context, token) =>
            {
                var fiscalYear = tokenHelper.LoginInfo.CurrentYear.ToShort(-1);
                if ((await unitOfWork.ReferenceDocumentRepository.IsConfirmedAsync(fiscalYear, command.Codes)))
                {
                    // Confirmation is checked for the whole list in one call, so a single
                    // confirmed code fails the entire delete.
                    context.AddFailure(translate.GetValue("تعدادی از اسناد مرجع تایید شده اند امکان حذف وجود ندارد"));
                }
            });
    }
}
