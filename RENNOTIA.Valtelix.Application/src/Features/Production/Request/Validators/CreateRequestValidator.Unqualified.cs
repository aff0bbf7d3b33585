/*
 * Validates a CreateRequestCommand with one FluentValidation rule: Qty must not be empty, which
 * for a number means it must not be its default zero, and the failure text is passed through
 * translate.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Production.Request.Commands;
using FluentValidation;

namespace RENNOTIA.Valtelix.Application.Features.Production.Request.Validators;

public class CreateRequestValidator : AbstractValidator<CreateRequestCommand>
{
    public CreateRequestValidator(ITokenHelper tokenHelper, ITranslate translate)
    {
        RuleFor(c => c.Qty).NotEmpty().WithMessage(translate.GetValue("مقدار وارد نشده"));
    }
}
