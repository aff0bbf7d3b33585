/*
 * Validates creation of a capital document by including every rule of CapitalDocumentValidator,
 * handing over its own translate, token helper and mediator dependencies and adding no rules of
 * its own.
 */
using FluentValidation;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Features.Treasury.CapitalDocument.Commands;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.CapitalDocument.Validators;

public class CreateCapitalDocumentValidator : AbstractValidator<CreateCapitalDocumentCommand>
{
    public CreateCapitalDocumentValidator(ITranslate translate, ITokenHelper tokenHelper, IMediator mediator)
    {
        Include(new CapitalDocumentValidator(translate, tokenHelper, mediator));
    }
}
