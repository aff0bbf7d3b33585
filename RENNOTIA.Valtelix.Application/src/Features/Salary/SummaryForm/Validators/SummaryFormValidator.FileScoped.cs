/*
 * Holds the field rules shared by the create and update summary form validators. These require a
 * name of at most 300 characters, a non-empty receipt code list, a year, a month from 1 to 12, and
 * a summary of at most 300 characters.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Salary.SummaryForm;

namespace RENNOTIA.Valtelix.Application.Features.Salary.SummaryForm.Validators;

public class SummaryFormValidator : AbstractValidator<SummaryFormParamDto>
{
    public SummaryFormValidator(
        IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        IUnitOfWork unitOfWork = unitOfWorkContext.GetUnitOfWork();
        RuleFor(c => c.Name)
            .NotEmpty().WithMessage(translate.GetValue("عنوان صورتخلاصه وارد نشده است"))
            .MaximumLength(300).WithMessage(translate.GetValue("تعداد کاراکترهای وارد شده برای عنوان صورتخلاصه بیش از حد مجاز است"));

        RuleFor(c => c.WageReceiptCodes).NotEmpty().WithMessage(translate.GetValue("لیست فیش های صورتخلاصه وارد نشده است"));

        RuleFor(c => c.Year).NotEmpty().WithMessage(translate.GetValue("سال صورتخلاصه وارد نشده است"));
        // InclusiveBetween accepts both ends, so 1 and 12 pass while 0 or 13 fail with the
        // not-entered message.
        RuleFor(c => c.Month).InclusiveBetween(1, 12).WithMessage(translate.GetValue("ماه صورتخلاصه وارد نشده است"));

        // MaximumLength lets a null value pass, so the summary text is optional and only its
        // length is limited.
        RuleFor(c => c.Summary).MaximumLength(300).WithMessage(translate.GetValue("تعداد کاراکترهای وارد شده برای توضیحات صورتخلاصه بیش از حد مجاز است"));
    }
}
