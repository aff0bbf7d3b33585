/*
 * Holds the field rules that the create and update summary form validators share for
 * SummaryFormParamDto. Each property has its own rule, so one request can collect several failures
 * at once.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Salary.SummaryForm;

namespace RENNOTIA.Valtelix.Application.Features.Salary.SummaryForm.Validators
{
    public class SummaryFormValidator : AbstractValidator<SummaryFormParamDto>
    {
        public SummaryFormValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            var unitOfWork = unitOfWorkContext.GetUnitOfWork();

            // Name must be non-empty and no longer than 300 characters. Summary, below, has only
            // the length limit, so it may be empty.
            RuleFor(c => c.Name).NotEmpty().WithMessage(translate.GetValue("عنوان صورتخلاصه وارد نشده است"))
                                .MaximumLength(300).WithMessage(translate.GetValue("تعداد کاراکترهای وارد شده برای عنوان صورتخلاصه بیش از حد مجاز است"));
            RuleFor(c => c.WageReceiptCodes).NotEmpty().WithMessage(translate.GetValue("لیست فیش های صورتخلاصه وارد نشده است"));
            // NotEmpty also rejects a value type's default, so a Year of 0 would fail if Year is
            // numeric.
            RuleFor(c => c.Year).NotEmpty().WithMessage(translate.GetValue("سال صورتخلاصه وارد نشده است"));
            // Month must be between 1 and 12 inclusive. Both 0 and 13 fail with the same
            // missing-month message.
            RuleFor(c => c.Month).InclusiveBetween(1, 12).WithMessage(translate.GetValue("ماه صورتخلاصه وارد نشده است"));
            RuleFor(c => c.Summary).MaximumLength(300).WithMessage(translate.GetValue("تعداد کاراکترهای وارد شده برای توضیحات صورتخلاصه بیش از حد مجاز است"));
        }
    }
}
