/*
 * Checks a request to delete regular vouchers before the handler runs. Simple rules require a
 * fiscal year, at least one number and a defined, non-default requester system. A custom rule then
 * walks every number and collects all failures rather than stopping at the first. A bank statement
 * link or settled articles block the delete in every module. The header checks for missing,
 * note-state, foreign-system, non-temporary, referenced and closing vouchers apply only when the
 * active module is not Meldevik.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Accounting.Document.Commands;
using RENNOTIA.Valtelix.Domain.Enums;
using System;
using System.Linq;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.Document.Validators;

public sealed class DeleteDocumentCommandValidator : AbstractValidator<DeleteDocumentCommand>
{
    public DeleteDocumentCommandValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, ITokenHelper tokenHelper)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        // FiscalYear is a short, so NotEmpty rejects 0.
        RuleFor(c => c.FiscalYear)
            .NotEmpty().WithMessage(translate.GetValue("سال مالی وارد نشده است"));

        // Fails for both a null and an empty sequence.
        RuleFor(c => c.Numbers).NotEmpty().WithMessage(translate.DocumentNotSelectedForDelete);

        // NotEmpty rejects the enum's default zero value; IsInEnum rejects values outside the
        // defined members.
        RuleFor(c => c.RequesterSystem).NotEmpty().WithMessage(translate.RequestingSystemInvalid)
           .IsInEnum().WithMessage(translate.RequestingSystemInvalid);

        // Runs on the whole command so that one pass can report every failing number together.
        RuleFor(c => c).CustomAsync(async (command, context, token) =>
        {
            foreach (var number in command.Numbers)
            {
                // The bank statement link check and the settled article check apply in every
                // module, Meldevik included.
                if (await unitOfWork.BankStatementRepository.HasLinkDocumentAsync(number, command.FiscalYear))
                {
                    context.AddFailure(string.Format(translate.CantDeleteLinkedDocument, number));
                }

                var existingDoc = await unitOfWork.DocumentRepository.GetHeaderAsync(command.FiscalYear, number);
                // A missing header, or one with Number 0, counts as not found. Outside Meldevik, the
                // rest of the checks for that number are skipped.
                if (existingDoc == null || existingDoc.Number == 0)
                {
                    if (tokenHelper.LoginInfo.ActiveModule != Enums.ValtelixModule.Meldevik)
                    {
                        context.AddFailure(string.Format(translate.Format_ErrorInFetchingDocument_FromDatabase, number));
                        continue;
                    }
                }

                // Outside Meldevik, each header check below adds its own failure.
                if (tokenHelper.LoginInfo.ActiveModule != Enums.ValtelixModule.Meldevik)
                {
                    // Outside Meldevik this line is reached only with a non-null header, because a
                    // missing one continued above. A note-state voucher is reported with the same
                    // not-found message.
                    if (existingDoc.State == Enums.Accounting.DocumentState.Note)
                    {
                        context.AddFailure(string.Format(translate.Format_ErrorInFetchingDocument_FromDatabase, number));
                    }
                }

                if (tokenHelper.LoginInfo.ActiveModule != Enums.ValtelixModule.Meldevik)
                {
                    // The voucher must have been issued by the system that asks for the delete.
                    if (existingDoc.IssuerSystem != command.RequesterSystem)
                    {
                        context.AddFailure(string.Format(translate.Format_AccountingDocumentNumber_BelongsToAnotherSystem_DeleteOrEditImpossibleFromThisSection, number));
                    }
                }

                if (tokenHelper.LoginInfo.ActiveModule != Enums.ValtelixModule.Meldevik)
                {
                    // Only note and temporary states may be deleted. A note-state voucher fails
                    // the earlier check, not this one.
                    if (existingDoc.State != Enums.Accounting.DocumentState.Note && existingDoc.State != Enums.Accounting.DocumentState.Temp)
                    {
                        context.AddFailure(string.Format(translate.Format_AccountingDocumentNumber_IsDefinitive_DeleteOrEditImpossible, number));
                    }
                }

                if (tokenHelper.LoginInfo.ActiveModule != Enums.ValtelixModule.Meldevik)
                {
                    if (existingDoc.ReferenceDocumentCode != null) // اگر سند جزو اسنادی باشد که به عنوان مرجع سند دیگری انتخاب شده
                    {
                        context.AddFailure(string.Format(translate.Format_DocumentNumber_UsedInReferenceDocuments_EditOrDeleteImpossible, number));
                    }
                }

                if (tokenHelper.LoginInfo.ActiveModule != Enums.ValtelixModule.Meldevik)
                {
                    // A closing voucher is blocked once the earliest fiscal year starting on or
                    // after the login's EndSalMali has an opening voucher. A missing year, or one
                    // whose Code is not positive, allows the delete.
                    if (existingDoc.Type == Enums.Accounting.AccDocumentType.End)
                    {
                        // Among fiscal years whose FromDate is on or after EndSalMali, OrderBy
                        // plus FirstOrDefault picks the nearest one, and a year that starts
                        // exactly on EndSalMali counts.
                        var fiscalYear = (await unitOfWork.FiscalYearRepository.GetAllAsync()).Result
                            .Where(x => x.FromDate >= tokenHelper.LoginInfo.EndSalMali)
                            .OrderBy(x => x.FromDate)
                            .FirstOrDefault();
                        if (fiscalYear?.Code > 0)
                        {
                            if (await unitOfWork.DocumentRepository.IsExistOpeningDocumentAsync(fiscalYear.Code))
                            {
                                context.AddFailure(string.Format(translate.CantDeleteEndDocument, number));
                            }
                        }
                    }
                }

                // Checked for every number, including one whose header was not found under
                // Meldevik. All settled codes go into one message, so codes 3 and 7 give "3,7".
                var ids = await unitOfWork.DocumentRepository.GetSettledArticleCodesAsync(number, command.FiscalYear);
                if (ids.Any())
                {
                    context.AddFailure(string.Format(translate.GetValue("آرتیکل {0} در تسویه اسناد شرکت کرده. امکان حذف یا ویرایش سند وجود ندارد"), ids.Join(",")));
                }
            }
        });
    }
}
