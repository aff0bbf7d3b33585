/*
 * FluentValidation rules for a fiscal-year parameter DTO. Code, name, start date and end date must
 * be present, and the name may be at most 200 characters. An async rule then asks the fiscal-year
 * repository whether the range already exists. Every message goes through ITranslate.
 */
using FluentValidation;
using Utils;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.DTOs.General.FiscalYear;
namespace RENNOTIA.Valtelix.Application.Features.General.FiscalYear.Validators;
public class FiscalYearValidator : AbstractValidator<FiscalYearParamDto>
{
    public FiscalYearValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {

        RuleFor(c => c.Code).NotEmpty().WithMessage(translate.GetValue("کد سال مالی وارد نشده است"));
        RuleFor(c => c.Name!).NotEmpty().WithMessage(translate.GetValue("عنوان سال مالی وارد نشده است")).
        MaximumLength(200).WithMessage(translate.GetValue("تعداد کاراکترهای عنوان سال مالی بیش از حد مجاز است"));
        RuleFor(c => c.FromDateLocal).NotEmpty().WithMessage(translate.GetValue("تاریخ شروع سال مالی وارد نشده است"));
        RuleFor(c => c.ToDateLocal).NotEmpty().WithMessage(translate.GetValue("تاریخ پایان سال مالی وارد نشده است"));
        // This whole-object rule is separate from the field rules, so it still runs when they
        // fail. It returns without adding a failure when either local date is absent or does not
        // convert, and leaves those cases to the NotEmpty messages.
        RuleFor(c => c).CustomAsync(async (c, context, token) =>
        {
            var fromDate = c.FromDateLocal?.GetSystemDate();
            var toDate = c.ToDateLocal?.GetSystemDate();
            if (fromDate == null || toDate == null)
                return;
            // The repository gets the converted system dates and the code. The failure message
            // shows the original local strings the user typed.
            var exists = await unitOfWorkContext.GetUnitOfWork().FiscalYearRepository.IsRangeExistsAsync(c.Code, fromDate.Value, toDate.Value);
            if (exists) 
                context.AddFailure($"{string.Format(translate.Format_InRangeOf_To_FiscalYearAlreadyDefined, c.FromDateLocal, c.ToDateLocal)}");
        });
    }
}
