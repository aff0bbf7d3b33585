/*
 * Holds the field rules that CreatePersonnelCommandValidator pulls in with Include.
 * CorrespondentCode must be positive, and StartDateLocal must be exactly 10 characters and
 * non-empty. EndDateLocal is length-checked only, and the free-text and number fields have upper
 * limits of 50, 200 or 500 characters. It checks only presence and size; uniqueness is left to the
 * including validator.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Salary.Personnel;
using RENNOTIA.Valtelix.Application.Extensions;

namespace RENNOTIA.Valtelix.Application.Features.Salary.Personnel.Commands;

internal sealed class PersonnelCommandValidator : AbstractValidator<PersonnelParamDto>
{
	public PersonnelCommandValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
	{
		var unitOfWork = unitOfWorkContext.GetUnitOfWork();


		// Any value of 0 or below, negatives included, fails with the not-entered message.
		RuleFor(c => c.CorrespondentCode)
		.GreaterThan(0).WithMessage(translate.GetValue("طرف حساب وارد نشده است"));


		// Length(10) and NotEmpty both run, with no cascade stop on this rule. Length ignores
		// null, so a null date fails only NotEmpty, while an empty string fails both and yields
		// two messages.
		RuleFor(c => c.StartDateLocal)
		.Length(10).WithMessage(translate.GetValue("تعداد کاراکترهای وارد شده برای تاریخ شروع همکاری نامعتبر است"))
		.NotEmpty().WithMessage(translate.GetValue("تاریخ شروع همکاری وارد نشده است"));


        // MaximumLength passes null, so every length limit below applies only when a value is
        // supplied. A 501-character birth place fails; 500 passes.
        RuleFor(c => c.BirthPlace)
        .MaximumLength(500).WithMessage(translate.GetValue("تعداد کاراکترهای وارد شده محل تولد بیشتر از حد مجاز است"));

        RuleFor(c => c.BirthCertificatePlace)
        .MaximumLength(500).WithMessage(translate.GetValue("تعداد کاراکترهای وارد شده برای محل صدور شناسنامه بیش از حد مجاز است"));

        RuleFor(c => c.BirthCertificateNumber)
        .MaximumLength(50).WithMessage(translate.GetValue("تعداد کاراکترهای وارد شده برای شماره شناسنامه بیش از حد مجاز است"));

        RuleFor(c => c.FatherName)
        .MaximumLength(200).WithMessage(translate.GetValue("تعداد کاراکترهای وارد شده برای نام پدر بیش از حد مجاز است"));

        RuleFor(c => c.EquivalentCode)
            .MaximumLength(50).WithMessage(translate.GetValue("تعداد کاراکترهای وارد شده برای کد معادل بیش از حد مجاز است"));

        RuleFor(c => c.AccountNumber)
			.MaximumLength(50).WithMessage(translate.GetValue("تعداد کاراکترهای وارد شده برای شماره حساب بیش از حد مجاز است"));

        RuleFor(c => c.PersonnelNumber)
            .MaximumLength(50).WithMessage(translate.GetValue("تعداد کاراکترهای وارد شده برای شماره کارمندی بیش از حد مجاز است"));

        RuleFor(c => c.InsuranceNumber)
			.MaximumLength(50).WithMessage(translate.GetValue("تعداد کاراکترهای وارد شده برای شماره بیمه بیش از حد مجاز است"));

        RuleFor(c => c.Summary)
			.MaximumLength(500).WithMessage(translate.GetValue("تعداد کاراکترهای وارد شده برای توضیحات بیش از حد مجاز است"));

		// No NotEmpty here, so a null end date is accepted. Any string that is given, including an
		// empty one, must be exactly 10 characters.
		RuleFor(c => c.EndDateLocal)
		       .Length(10).WithMessage(translate.GetValue("تعداد کاراکترهای وارد شده برای تاریخ پایان همکاری نامعتبر است"));
	}
}
