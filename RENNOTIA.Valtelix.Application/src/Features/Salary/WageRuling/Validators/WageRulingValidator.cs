/*
 * Validates the input for saving a wage ruling with FluentValidation. Required codes and dates
 * must be non-empty and two text fields are length-limited, and each failure carries its own
 * message from ITranslate.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using FluentValidation;
namespace RENNOTIA.Valtelix.Application.Features.Salary.WageRuling.Validators;

/// <summary>
/// Rules apply to WageRulingParamDto. Under FluentValidation's NotEmpty, null, empty or whitespace
/// strings fail, and for a non-nullable numeric code the default 0 fails, so a code of 0 is
/// rejected.
/// </summary>
public class WageRulingValidator : AbstractValidator<DTOs.Salary.WageRuling.WageRulingParamDto>
{
    /// <summary>
    /// Every message is translated once, while the constructor runs, not when validation happens.
    /// Summary is the only checked field without NotEmpty, so a null or empty summary passes and
    /// only its length is limited by Max.Title_nvarchar500. RulingNumber is both required and
    /// limited by Max.MasterCode_nvarchar50.
    /// </summary>
    public WageRulingValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        //شماره حکم
        RuleFor(c => c.RulingNumber)
            .NotEmpty().WithMessage(translate.GetValue("شماره حکم وارد نشده است"))
            .MaximumLength(Max.MasterCode_nvarchar50).WithMessage(translate.GetValue("تعداد کاراکتر های وارد شده برای شماره حکم بیش از حد مجاز است"));

        //شرح حکم
        RuleFor(c => c.Summary)
            .MaximumLength(Max.Title_nvarchar500).WithMessage(translate.GetValue("تعداد کاراکترهای وارد شده برای شرح حکم بیش از حد مجاز است"));

        //نوع بیمه
        RuleFor(c => c.InsuranceType)
            .NotEmpty().WithMessage(translate.GetValue("نوع بیمه وارد نشده است"));

        //نوع معافیت
        RuleFor(c => c.ExemptionTypeCode)
            .NotEmpty().WithMessage(translate.GetValue("نوع معافیت وارد نشده است"));

        //رسته
        RuleFor(c => c.CategoryCode)
            .NotEmpty().WithMessage(translate.GetValue("رسته وارد نشده است"));

        //پست سازمانی
        RuleFor(c => c.OrganizationalPositionCode)
            .NotEmpty().WithMessage(translate.GetValue("پست سازمانی وارد نشده است"));

        //تحصیلات وارد نشده
        RuleFor(c => c.EducationTypeCode)
            .NotEmpty().WithMessage(translate.GetValue("تحصیلات وارد نشده است"));

        //کارگاه
        RuleFor(c => c.WorkshopCode)
            .NotEmpty().WithMessage(translate.GetValue("کارگاه وارد نشده است"));

        //نوع استخدام
        RuleFor(c => c.EmploymentTypeCode)
            .NotEmpty().WithMessage(translate.GetValue("نوع استخدام وارد نشده است"));

        //نوع قرارداد
        RuleFor(c => c.ContractCode)
            .NotEmpty().WithMessage(translate.GetValue("نوع قرارداد وارد نشده است"));

        //تاریخ اجرا از
        RuleFor(c => c.FromDateLocal)
            .NotEmpty().WithMessage(translate.GetValue("تاریخ اجرای حکم وارد نشده است"));

        //وضعیت تاهل
        RuleFor(c => c.MaritalStatus)
            .NotEmpty().WithMessage(translate.GetValue("وضعیت تاهل وارد نشده است"));

        // مدرک تحصیلی
        RuleFor(c => c.EducationTypeCode)
            .NotEmpty().WithMessage(translate.GetValue("مدرک تحصیلی وارد نشده است"));

        // محل خدمت
        RuleFor(c => c.ServiceLocationCode)
            .NotEmpty().WithMessage(translate.GetValue("محل خدمت وارد نشده است"));

    }
}
