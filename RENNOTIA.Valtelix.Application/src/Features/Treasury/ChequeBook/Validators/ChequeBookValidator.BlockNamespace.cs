/*
 * Shared FluentValidation rules for cheque book input. These are the name, bank code, number
 * range, print form and summary. Each failure message is passed through ITranslate. The create and
 * update validators reuse the rules with Include, so a change here affects both.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.ChequeBook;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.ChequeBook.Validators
{
    public class ChequeBookValidator : AbstractValidator<ChequeBookParamDto>
    {
        public ChequeBookValidator(ITranslate translate)
        {
            // An empty or whitespace-only name fails NotEmpty; more than 100 characters fails the
            // length rule.
            RuleFor(c => c.Name)
                .NotEmpty().WithMessage(translate.GetValue("نام دسته چک درست وارد نشده است"))
                .MaximumLength(100).WithMessage(translate.GetValue("تعداد کاراکترهای وارد شده برای نام دسته چک بیش از حد مجاز است"));
            RuleFor(c => c.BankCode).GreaterThan(0).WithMessage(translate.GetValue("نام حساب درست وارد نشده است"));

            // FromNumber and ToNumber are each checked on their own to be greater than zero.
            RuleFor(c => c.FromNumber).GreaterThan(0).WithMessage(translate.GetValue("از شماره درست وارد نشده است"));

            RuleFor(c => c.ToNumber).GreaterThan(0).WithMessage(translate.GetValue("تا شماره درست وارد نشده است"));
            
            RuleFor(c => c.PrintForm).NotEmpty().WithMessage(translate.GetValue("فرم چاپ چک درست وارد نشده است"));
            
            // Summary has no required rule, so empty or null passes; only lengths over 200 fail.
            RuleFor(c => c.Summary).MaximumLength(200).WithMessage(translate.GetValue("تعداد کاراکترهای وارد شده برای توضیحات دسته چک بیش از حد مجاز است"));
        }
    }
}
