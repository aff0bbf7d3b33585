/*
 * Validates an update of a note document before its handler runs. The current number must be set,
 * the current state must be a defined enum value, and the fiscal year must match the logged-in
 * user's current year. A changed number must not already exist. Shared DocumentValidator and
 * NoteDocumentValidator rules are included after these.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Enums.Accounting;
using RENNOTIA.Valtelix.Application.Features.Accounting.Document.Validators;
using FluentValidation;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.Document.Commands;

public sealed class UpdateNoteDocumentCommandValidator : AbstractValidator<UpdateNoteDocumentCommand>
{
    #region Constructor

    public UpdateNoteDocumentCommandValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate,
        ITokenHelper tokenHelper)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        // NotEmpty rejects the type's default value, such as 0 for a number.
        RuleFor(c => c.CurrentNumber)
            .NotEmpty().WithMessage(translate.GetValue("شماره فعلی سند وارد نشده است"));

        RuleFor(c => c.CurrentState)
            .IsInEnum().WithMessage(translate.GetValue("وضعیت فعلی سند نامعتبر است"));

        RuleFor(c => c)
            .Custom((command, context) =>
            {
                // CurrentYear from the login is converted with ToShort(-1), and the request's
                // FiscalYear must equal that value exactly.
                if (command.FiscalYear != tokenHelper.LoginInfo.CurrentYear.ToShort(-1))
                    context.AddFailure(translate.GetValue("امکان ویرایش سند در سالی به جز سال مالی جاری وجود ندارد"));
            });

        //در حالتی که شماره سند ارسالی با شماره سند فعلی یکسان نباشد نباید شماره سند ارسالی در سند های موجود وجود داشته باشد
        RuleFor(c => c.Number).CustomAsync(async (number, context, token) =>
        {
            var model = context.InstanceToValidate;

            // The lookup runs even when Number equals CurrentNumber; in that case finding the
            // document itself is not a failure, so keeping the same number passes.
            var document = await unitOfWork.NoteDocumentRepository.GetHeaderAsync(model.FiscalYear, model.Number);
            if (document != null && model.Number != model.CurrentNumber)
                context.AddFailure(string.Format(
                    translate.GetValue("سند حسابداری شماره {0}: شماره سند تکراری است"), number));
        });

        Include(new DocumentValidator(unitOfWorkContext, translate, tokenHelper));
        Include(new NoteDocumentValidator(unitOfWorkContext, translate, tokenHelper));
    }

    #endregion
}
