/*
 * Blocks the deletion of reference documents when none are selected, or when the repository
 * reports that some of the given codes are confirmed in the login's current fiscal year.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.ReferenceDocument.Commands;

public sealed class DeleteReferenceDocumentValidator : AbstractValidator<DeleteReferenceDocumentCommand>
{
    public DeleteReferenceDocumentValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, ITokenHelper tokenHelper)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();
        RuleFor(c => c.Codes)
            .NotEmpty()
            .WithMessage(translate.NoDocumentSelectedForOperation);


        // This rule is not tied to the first one. The confirmation check therefore runs, and can
        // add its own failure, even when Codes is empty.
        RuleFor(c => c)
            .CustomAsync(async (command, context, token) =>
            {
                var fiscalYear = tokenHelper.LoginInfo.CurrentYear.ToShort();
                if (await unitOfWork.ReferenceDocumentRepository.IsConfirmedAsync(fiscalYear, command.Codes))
                {
                    context.AddFailure(translate.GetValue("تعدادی از اسناد مرجع تایید شده اند امکان حذف وجود ندارد"));
                }

            });


    }
}
