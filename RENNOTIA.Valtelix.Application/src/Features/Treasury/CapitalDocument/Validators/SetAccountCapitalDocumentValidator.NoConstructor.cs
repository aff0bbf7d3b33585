/*
 * Declares a validator for the set-account command with no rules, so it never rejects such a
 * command.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Features.Treasury.CapitalDocument.Commands;


namespace RENNOTIA.Valtelix.Application.Features.Treasury.CapitalDocument.Validators;

public class SetAccountCapitalDocumentValidator : AbstractValidator<SetAccountCapitalDocumentCommand>
{
}
