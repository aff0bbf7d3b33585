/*
 * Holds the field rules that the capitalist create and update validators share. Both pull them in
 * through Include, so both commands apply the same limits to a CapitalistParamDto. Every message
 * is passed through ITranslate.GetValue once, when the validator is built.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Capitalist;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Capitalist.Commands;

internal sealed class CapitalistCommandValidator : AbstractValidator<CapitalistParamDto>
{
    public CapitalistCommandValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        RuleFor(c => c.Name)
            .NotEmpty().WithMessage(translate.GetValue("نام تنخواه دار درست وارد نشده است"))
            .MaximumLength(300).WithMessage(translate.GetValue("تعداد کاراکترهای وارد شده برای شرح تنخواه دار بیشتر از حد مجاز است"));

        RuleFor(c => c.CorrespondentCode)
            .GreaterThan(0).WithMessage(translate.GetValue("طرف حساب تنخواه دار درست وارد نشده است"));

        RuleFor(c => c.SubsidiaryAccountCode)
            .GreaterThan(0).WithMessage(translate.GetValue("حساب معین تنخواه دار درست وارد نشده است"));

        // MaximumLength lets a null Summary through, so the summary is optional while Name is
        // required.
        RuleFor(c => c.Summary)
            .MaximumLength(512).WithMessage(translate.GetValue("تعداد کاراکترهای وارد شده برای توضیحات تنخواه دار بیشتر از حد مجاز است"));

        // NotEmpty fails on a null Users collection and on an empty one.
        RuleFor(c => c.Users)
            .NotEmpty().WithMessage(translate.GetValue("کاربران مجاز وارد نشده است"));

        RuleFor(c => c.TypeCode)
            .GreaterThan(0).WithMessage(translate.GetValue("نوع تنخواه دار وارد نشده است"));
    }
}
