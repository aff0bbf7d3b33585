/*
 * Shared field rules for the settlement type create and update commands, checked against
 * SettlementTypeCommandDto.
 */
using FluentValidation;

using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Sale.SettlementType;

namespace RENNOTIA.Valtelix.Application.Features.Sale.SettlementType.Commands;
internal sealed class SettlementTypeCommandValidator : AbstractValidator<SettlementTypeCommandDto>
{
    public SettlementTypeCommandValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        // A 151-character name fails only the length rule, and an empty one fails only the first
        // rule.
        RuleFor(c => c.Name)
            .NotEmpty()
            .WithMessage(translate.GetValue("نام نوع تسویه وارد نشده است"))
            .MaximumLength(150)
            .WithMessage(translate.GetValue("تعداد کاراکترهای وارد شده برای نام نوع تسویه بیش از حد مجاز است"));
        // TaxEquivalentCode must be present; no format or length is checked.
        RuleFor(c => c.TaxEquivalentCode)
             .NotEmpty()
            .WithMessage(translate.GetValue("کد معادل مالیاتی وارد نشده است"));
        // Summary is optional: null or empty passes, and only lengths over 300 fail.
        RuleFor(c => c.Summary)
             .MaximumLength(300)
            .WithMessage(translate.GetValue("تعداد کاراکترهای وارد شده برای توضیحات نوع تسویه بیشتر از حد مجاز است"));
    }
}
