/*
 * Checks each modifier detail: the name must not be empty and the price must be zero or more.
 */
using FluentValidation;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.Modifier.Validators;

public class ModifierDetailParamDtoValidator : AbstractValidator<DTOs.WareHouse.Modifier.ModifierDetailParamDto>
{
    public ModifierDetailParamDtoValidator()
    {
        // These messages are fixed strings and are not passed through translate.
        RuleFor(x => x.Name)
            .NotEmpty().WithMessage("نام نمی‌ تواند خالی باشد");

        RuleFor(x => x.Price)
            .GreaterThanOrEqualTo(0).WithMessage("مبلغ باید بزرگتر یا مساوی صفر باشد");
    }
}
