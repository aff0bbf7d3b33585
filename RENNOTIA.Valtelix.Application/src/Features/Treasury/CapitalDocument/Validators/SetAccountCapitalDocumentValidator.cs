/*
 * Validator for SetAccountCapitalDocumentCommand that defines no rules, so every command of that
 * type passes it.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Features.Treasury.CapitalDocument.Commands;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.CapitalDocument.Validators;
public class SetAccountCapitalDocumentValidator:AbstractValidator<SetAccountCapitalDocumentCommand>
{
    public SetAccountCapitalDocumentValidator()
    {
    }
}
