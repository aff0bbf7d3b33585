/*
 * Validates an update of a capital document. It requires a non-empty serial and then applies every
 * shared rule of CapitalDocumentValidator, the same set used on creation.
 */
using FluentValidation;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Features.Treasury.CapitalDocument.Commands;




namespace RENNOTIA.Valtelix.Application.Features.Treasury.CapitalDocument.Validators;

public class UpdateCapitalDocumentValidator : AbstractValidator<UpdateCapitalDocumentCommand>
{
    public UpdateCapitalDocumentValidator(ITranslate translate, ITokenHelper tokenHelper, IMediator mediator)
    {

        RuleFor(c => c.Serial).NotEmpty().WithMessage(translate.GetValue("سریال سند تنخواه وارد نشده"));
        Include(new CapitalDocumentValidator(translate,tokenHelper,mediator));
    }
}
