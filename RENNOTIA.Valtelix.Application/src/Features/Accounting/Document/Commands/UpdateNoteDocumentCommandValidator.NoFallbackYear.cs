/*
 * Validates an UpdateNoteDocumentCommand: a non-empty CurrentNumber, a defined CurrentState, the
 * login's current fiscal year, and a Number not already used by another note in that year. Rules
 * from DocumentValidator and NoteDocumentValidator are merged in through Include and run alongside
 * these.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Enums.Accounting;
using RENNOTIA.Valtelix.Application.Features.Accounting.Document.Validators;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.Document.Commands;

public sealed class UpdateNoteDocumentCommandValidator : AbstractValidator<UpdateNoteDocumentCommand>
{
    public UpdateNoteDocumentCommandValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate,
        ITokenHelper tokenHelper)
    {
        // One unit of work is taken when the validator is built and reused by every run of the
        // async rule below.
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        RuleFor(c => c.CurrentNumber)
            .NotEmpty()
            .WithMessage(translate.GetValue("شماره فعلی سند وارد نشده است"));

        RuleFor(c => c.CurrentState)
            .IsInEnum()
            .WithMessage(translate.GetValue("وضعیت فعلی سند نامعتبر است"));

        RuleFor(c => c)
            .Custom((command, context) =>
            {
                if (command.FiscalYear != tokenHelper.LoginInfo.CurrentYear.ToShort())
                {
                    context.AddFailure(
                        translate.GetValue("امکان ویرایش سند در سالی به جز سال مالی جاری وجود ندارد"));
                }
            });

        RuleFor(c => c.Number)
            .CustomAsync(async (number, context, token) =>
            {
                var model = context.InstanceToValidate;
                var existsDoc = await unitOfWork.NoteDocumentRepository.GetHeaderAsync(model.FiscalYear, model.Number);

                // Keeping the same number passes even though that note exists. Example:
                // CurrentNumber 40 and Number 41 fail when note 41 exists in the year, while
                // Number 40 passes.
                if (existsDoc != null && model.Number != model.CurrentNumber)
                {
                    context.AddFailure(string.Format(translate.GetValue("سند حسابداری شماره {0}: شماره سند تکراری است"),
                        number));
                }
            });

        Include(new DocumentValidator(unitOfWorkContext, translate, tokenHelper));
        Include(new NoteDocumentValidator(unitOfWorkContext, translate, tokenHelper));
    }
}
