/*
 * Holds the field rules shared by scale creation and update: Number and Type must be positive,
 * Name is required up to 50 characters, and Ip is limited to 50 characters. Each rule carries a
 * translated message.
 */
namespace RENNOTIA.Valtelix.Application.Features.Sale.Scale.Validators
{
    using Contracts.IHelpers;
    using DTOs.Sale.Scale;
    using FluentValidation;

    public class ScaleValidator : AbstractValidator<ScaleCommandDto>
    {
        public ScaleValidator(ITranslate translate)
        {
            RuleFor(c => c.Number).GreaterThan(0).WithMessage(translate.GetValue("شماره ترازو وارد نشده است"));
            // A 51-character Name passes NotEmpty but fails MaximumLength, and reports the length
            // message.
            RuleFor(c => c.Name).NotEmpty().WithMessage(translate.GetValue("نام ترازو وارد نشده است")).MaximumLength(50)
                .WithMessage(translate.GetValue("تعداد کاراکترهای مجاز برای نام ترازو بیش از حد مجاز است"));
            RuleFor(c => c.Type).GreaterThan(0).WithMessage(translate.GetValue("نوع ترازو وارد نشده است"));
            // Ip has no NotEmpty rule, so it may be left out, since MaximumLength accepts a null
            // value.
            RuleFor(c => c.Ip).MaximumLength(50).WithMessage(translate.GetValue("تعداد کاراکترهای مجاز برای آی پی ترازو بیش از حد مجاز ست"));
        }
    }
}
