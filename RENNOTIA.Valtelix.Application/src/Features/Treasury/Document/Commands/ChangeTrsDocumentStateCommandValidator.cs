/*
 * FluentValidation validator for ChangeTrsDocumentStateCommand with one rule on Serials, written
 * as static extension calls that are equal to RuleFor(...).NotEmpty().WithMessage(...).
 */
using FluentValidation;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Document.Commands;

public sealed class ChangeTrsDocumentStateCommandValidator : AbstractValidator<ChangeTrsDocumentStateCommand>
{
    /// <summary>
    /// The message text is read from translate once, when the validator is constructed, and reused
    /// for every failure.
    /// </summary>
    public ChangeTrsDocumentStateCommandValidator(ITranslate translate)
    {
        // Rejects a null or empty Serials list before the handler runs.
        DefaultValidatorOptions.WithMessage(DefaultValidatorExtensions.NotEmpty(base.RuleFor((ChangeTrsDocumentStateCommand c) => c.Serials)), translate.NoDocumentSelectedToDelete);
    }
}
