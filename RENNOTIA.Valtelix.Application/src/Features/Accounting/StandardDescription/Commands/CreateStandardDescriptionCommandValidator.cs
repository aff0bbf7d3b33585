/*
 * Create validation for a standard description consists only of the shared rules in
 * StandardDescriptionCommandValidator, which require a non-empty Summary. Update validation reuses
 * the same class.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.StandardDescription;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.StandardDescription.Commands;

public sealed class CreateStandardDescriptionCommandValidator : AbstractValidator<CreateStandardDescriptionCommand>
{
    public CreateStandardDescriptionCommandValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        // Include accepts this validator only because the create command can be used as a
        // StandardDescriptionCommandDto. Any rule added to the shared class also applies here.
        Include(new StandardDescriptionCommandValidator(translate));
    }


}
internal sealed class StandardDescriptionCommandValidator : AbstractValidator<StandardDescriptionCommandDto>
{
    public StandardDescriptionCommandValidator(ITranslate translate)
    {

        RuleFor(c => c.Summary)
            .NotEmpty()
            .WithMessage(translate.PleaseEnterDescription);

    }
}
