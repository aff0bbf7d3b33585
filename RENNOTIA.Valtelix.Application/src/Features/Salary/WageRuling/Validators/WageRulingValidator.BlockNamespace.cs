/*
 * Declares the input rules for WageRulingParamDto with FluentValidation. RulingNumber is required
 * and limited to 50 characters, and Summary is limited to 500. The insurance, exemption, category,
 * position, education, workshop, employment, contract, start date, marital status and service
 * location fields must all be non-empty. Every message goes through translate.GetValue once, when
 * the validator is constructed, so the message text is fixed for the life of that instance.
 */
using FluentValidation;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Salary.WageRuling;
using RENNOTIA.Valtelix.Application.Features.Salary.WageRuling.Commands;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.WageRuling.Validators
{
    public class WageRulingValidator : AbstractValidator<WageRulingParamDto>
    {
        public WageRulingValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            IUnitOfWork uow = unitOfWorkContext.GetUnitOfWork();

            // NotEmpty fails on null, empty or whitespace-only text, and MaximumLength counts
            // characters. Each WithMessage attaches to the rule just before it, so the two
            // failures report different messages.
            RuleFor(c => c.RulingNumber).NotEmpty().WithMessage(translate.GetValue("شماره حکم وارد نشده است")).MaximumLength(50).WithMessage(translate.GetValue("تعداد کاراکتر های وارد شده برای شماره حکم بیش از حد مجاز است"));

            RuleFor(c => c.Summary).MaximumLength(500).WithMessage(translate.GetValue("تعداد کاراکترهای وارد شده برای شرح حکم بیش از حد مجاز است"));

            RuleFor(c => c.InsuranceType).NotEmpty().WithMessage(translate.GetValue("نوع بیمه وارد نشده است"));

            // For value-type fields, NotEmpty also rejects the type's default value, so a code of
            // 0 counts as missing.
            RuleFor(c => c.ExemptionTypeCode).NotEmpty().WithMessage(translate.GetValue("نوع معافیت وارد نشده است"));

            RuleFor(c => c.CategoryCode).NotEmpty().WithMessage(translate.GetValue("رسته وارد نشده است"));

            RuleFor(c => c.OrganizationalPositionCode).NotEmpty().WithMessage(translate.GetValue("پست سازمانی وارد نشده است"));

            RuleFor(c => c.EducationTypeCode).NotEmpty().WithMessage(translate.GetValue("تحصیلات وارد نشده است"));

            RuleFor(c => c.WorkshopCode).NotEmpty().WithMessage(translate.GetValue("کارگاه وارد نشده است"));

            RuleFor(c => c.EmploymentTypeCode).NotEmpty().WithMessage(translate.GetValue("نوع استخدام وارد نشده است"));

            RuleFor(c => c.ContractCode).NotEmpty().WithMessage(translate.GetValue("نوع قرارداد وارد نشده است"));

            RuleFor(c => c.FromDateLocal).NotEmpty().WithMessage(translate.GetValue("تاریخ اجرای حکم وارد نشده است"));

            RuleFor(c => c.MaritalStatus).NotEmpty().WithMessage(translate.GetValue("وضعیت تاهل وارد نشده است"));

            RuleFor(c => c.EducationTypeCode).NotEmpty().WithMessage(translate.GetValue("مدرک تحصیلی وارد نشده است"));

            RuleFor(c => c.ServiceLocationCode).NotEmpty().WithMessage(translate.GetValue("محل خدمت وارد نشده است"));
        }
    }
}
