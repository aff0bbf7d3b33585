/*
 * Validates note voucher deletion with shape checks only: a non-zero fiscal year and a non-null,
 * non-empty list of numbers, each with its own translated message.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Features.Accounting.Document.Commands;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.Document.Validators;

public sealed class DeleteNoteDocumentCommandValidator : AbstractValidator<DeleteNoteDocumentCommand>
{
    public DeleteNoteDocumentCommandValidator(ITranslate translate)
    {
        RuleFor(c => c.FiscalYear)
            .NotEmpty().WithMessage(translate.GetValue("سال مالی وارد نشده است"));

        RuleFor(c => c.Numbers)
            .NotEmpty().WithMessage(translate.GetValue("سند برای حذف انتخاب نشده است"));
    }
}
