/*
 * Validator for creating a capital document. It defines no rules of its own and pulls in every
 * rule of CapitalDocumentValidator, passing on the same translator, token helper and mediator.
 */
using FluentValidation;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.CapitalDocument.Validators;
public class CreateCapitalDocumentValidator :AbstractValidator<Commands.CreateCapitalDocumentCommand>
{

    public CreateCapitalDocumentValidator(ITranslate translate, ITokenHelper tokenHelper, IMediator mediator)
    {
        Include(new CapitalDocumentValidator(translate, tokenHelper, mediator));
    }
}
