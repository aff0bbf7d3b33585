/*
 * Validates note voucher creation by pulling in the shared voucher rules and the note-specific
 * rules, then adding a duplicate check. The check asks the note repository for a header with the
 * command's fiscal year and number. Any existing header adds a translated failure that names the
 * number.
 */
using System;
using AutoMapper;
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Accounting.Document.Commands;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.Document.Validators;

public sealed class CreateNoteDocumentValidator : AbstractValidator<CreateNoteDocumentCommand>
{
    public CreateNoteDocumentValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, ITokenHelper tokenHelper)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        Include(new DocumentValidator(unitOfWorkContext, translate, tokenHelper));
        Include(new NoteDocumentValidator(unitOfWorkContext, translate, tokenHelper));

        RuleFor(c => c.Number)
            .CustomAsync(async (number, context, token) =>
            {
                var command = context.InstanceToValidate;

                // Looks up by command.Number, the same value as the rule's number argument.
                if (await unitOfWork.NoteDocumentRepository.GetHeaderAsync(command.FiscalYear, command.Number) != null)
                {
                    context.AddFailure(string.Format(translate.GetValue("سند حسابداری شماره {0}: شماره سند تکراری است"), number));
                }
            });
    }
}
