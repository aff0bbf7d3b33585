/*
 * Holds the cheque book field rules that the create and update validators share through Include.
 * It needs only the translator, since none of its rules queries the database.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.ChequeBook;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.ChequeBook.Commands;

internal sealed class ChequeBookCommandDtoValidator : AbstractValidator<ChequeBookParamDto>
{
    public ChequeBookCommandDtoValidator(ITranslate translate)
    {
        // Name is required and limited to 100 characters, while Summary may be null and is capped
        // at 200.
        RuleFor(c => c.Name).NotEmpty().WithMessage(translate.GetValue("نام دسته چک درست وارد نشده است")).MaximumLength(100).WithMessage(translate.GetValue("تعداد کاراکترهای وارد شده برای نام دسته چک بیش از حد مجاز است"));
        // BankCode, FromNumber and ToNumber each fail at zero or below.
        RuleFor(c => c.BankCode).GreaterThan(0).WithMessage(translate.GetValue("نام حساب درست وارد نشده است"));
        RuleFor(c => c.FromNumber).GreaterThan(0).WithMessage(translate.GetValue("از شماره درست وارد نشده است"));
        RuleFor(c => c.ToNumber).GreaterThan(0).WithMessage(translate.GetValue("تا شماره درست وارد نشده است"));
        RuleFor(c => c.PrintForm).NotEmpty().WithMessage(translate.GetValue("فرم چاپ چک درست وارد نشده است"));
        RuleFor(c => c.Summary).MaximumLength(200).WithMessage(translate.GetValue("تعداد کاراکترهای وارد شده برای توضیحات دسته چک بیش از حد مجاز است"));
    }
}
