/*
 * Rejects a CreateRequestCommand whose Qty is empty (null, or its type's default value), and
 * reports a translated error message.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;

namespace RENNOTIA.Valtelix.Application.Features.Production.Request.Validators;

public class CreateRequestValidator : AbstractValidator<Commands.CreateRequestCommand>
{
    public CreateRequestValidator(ITokenHelper tokenHelper, ITranslate translate)
    {
        RuleFor(c => c.Qty)
            .NotEmpty().WithMessage(translate.GetValue("مقدار وارد نشده"));
    }
}
