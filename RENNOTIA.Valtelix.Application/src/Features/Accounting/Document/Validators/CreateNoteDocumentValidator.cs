/*
 * Validates creation of a note document. It runs the shared DocumentValidator and
 * NoteDocumentValidator rules first, then rejects the command when a note header already exists
 * for its fiscal year and number.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Accounting.Document.Commands;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.Document.Validators;
public sealed class CreateNoteDocumentValidator : AbstractValidator<CreateNoteDocumentCommand>
{
    public CreateNoteDocumentValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, ITokenHelper tokenHelper)
    {
        IUnitOfWork unitOfWork = unitOfWorkContext.GetUnitOfWork();

        Include(new DocumentValidator(unitOfWorkContext, translate, tokenHelper));
        Include(new NoteDocumentValidator(unitOfWorkContext, translate, tokenHelper));

        RuleFor(c => c.Number)
            .CustomAsync(async (number, context, token) =>
            {
                CreateNoteDocumentCommand instance = context.InstanceToValidate;
                var document = await unitOfWork.NoteDocumentRepository.GetHeaderAsync(instance.FiscalYear, instance.Number);
                if (document is not null)
                {
                    // The rejected number fills the {0} placeholder of the translated message.
                    context.AddFailure(string.Format(translate.GetValue("سند حسابداری شماره {0}: شماره سند تکراری است"), number));
                }
            });
    }
}
