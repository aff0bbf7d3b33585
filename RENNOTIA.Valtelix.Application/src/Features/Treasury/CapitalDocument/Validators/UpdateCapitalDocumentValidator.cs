/*
 * Validator for updating a capital document. It requires a non-empty serial and then includes
 * every rule of CapitalDocumentValidator.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using MediatR;
using RENNOTIA.Valtelix.Application.Features.Treasury.CapitalDocument.Commands;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.CapitalDocument.Validators;
public class UpdateCapitalDocumentValidator : AbstractValidator<UpdateCapitalDocumentCommand>
{
    public UpdateCapitalDocumentValidator(ITranslate translate, ITokenHelper tokenHelper, IMediator mediator)
    {
        RuleFor(c => c.Serial)
            .NotEmpty()
            .WithMessage(translate.GetValue("سریال سند تنخواه وارد نشده"));

        // The serial check and the shared document checks all run, and their failures are reported
        // together.
        Include(new CapitalDocumentValidator(translate, tokenHelper, mediator));
    }
}
