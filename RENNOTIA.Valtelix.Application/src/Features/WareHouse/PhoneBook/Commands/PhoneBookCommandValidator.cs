/*
 * Holds the field rules shared by the create and update phone book validators, which pull them in
 * with Include.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.PhoneBook;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.PhoneBook.Commands
{
    internal sealed class PhoneBookCommandValidator : AbstractValidator<PhoneBookCommandDto>
    {
        public PhoneBookCommandValidator(ITranslate translate )
        {
            // Name is the only required field, capped at 200 characters.
            RuleFor(c => c.Name).NotEmpty().WithMessage(translate.GetValue("نام درست وارد نشده است"))
                .MaximumLength(200).WithMessage(translate.GetValue("تعداد کاراکترهای وارد شده برای نام بیش از حد مجاز است")); ;
            // Phone, Mobile and Summary may be null, since length rules pass null values. When
            // set, they are capped at 50, 50 and 400 characters.
            RuleFor(c => c.Phone).MaximumLength(50).WithMessage(translate.GetValue("تعداد کاراکترهای وارد شده برای تلفن بیش از حد مجاز است"));
            RuleFor(c => c.Mobile).MaximumLength(50).WithMessage(translate.GetValue("تعداد کاراکترهای وارد شده برای موبایل بیش از حد مجاز است"));
            RuleFor(c => c.Summary).MaximumLength(400).WithMessage(translate.GetValue("تعداد کاراکترهای وارد شده برای توضیحات بیشتر از حد مجاز است"));
            
        }
    }
}
