/*
 * Holds the field rules shared by the cheque book create and update commands, declared against
 * ChequeBookParamDto. Each failure message goes through ITranslate.GetValue, with the given text
 * as the lookup key. The rules check only single fields, with no cross-field or database checks.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.ChequeBook;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.ChequeBook.Validators;

public class ChequeBookValidator : AbstractValidator<ChequeBookParamDto>
{
    public ChequeBookValidator(ITranslate translate)
    {
        // An empty name fails only NotEmpty, since its length of 0 is under the 100 limit. A
        // 101-character name fails only MaximumLength.
        RuleFor(c => c.Name)
            .NotEmpty()
            .WithMessage(translate.GetValue("نام دسته چک درست وارد نشده است"))
            .MaximumLength(100)
            .WithMessage(translate.GetValue("تعداد کاراکترهای وارد شده برای نام دسته چک بیش از حد مجاز است"));

        // GreaterThan(0) rejects zero and negative values, so a code left at its default of 0
        // fails.
        RuleFor(c => c.BankCode)
            .GreaterThan(0)
            .WithMessage(translate.GetValue("نام حساب درست وارد نشده است"));

        RuleFor(c => c.FromNumber)
            .GreaterThan(0)
            .WithMessage(translate.GetValue("از شماره درست وارد نشده است"));

        RuleFor(c => c.ToNumber)
            .GreaterThan(0)
            .WithMessage(translate.GetValue("تا شماره درست وارد نشده است"));

        // NotEmpty also fails on null, an empty string or whitespace only.
        RuleFor(c => c.PrintForm)
            .NotEmpty()
            .WithMessage(translate.GetValue("فرم چاپ چک درست وارد نشده است"));

        // Summary is optional: FluentValidation skips MaximumLength for null, so only text over
        // 200 characters fails.
        RuleFor(c => c.Summary)
            .MaximumLength(200)
            .WithMessage(translate.GetValue("تعداد کاراکترهای وارد شده برای توضیحات دسته چک بیش از حد مجاز است"));
    }
}
