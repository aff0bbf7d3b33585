/*
 * FluentValidation rules for the create standard-description command, built entirely from the
 * shared standard-description rules.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Features.Accounting.StandardDescription.Commands;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.StandardDescription.Validators;

public class CreateStandardDescriptionValidator : AbstractValidator<CreateStandardDescriptionCommand>
{
    public CreateStandardDescriptionValidator(ITranslate translate)
    {
        // Include works here because the command inherits StandardDescriptionParamDto, so any rule
        // added to the shared validator also applies on create.
        Include(new StandardDescriptionValidator(translate));
    }
}
