/*
 * Holds the field rules shared by personnel requests. It is written against PersonnelParamDto so
 * that CreatePersonnelCommandValidator can Include it. It requires a positive CorrespondentCode
 * and a start date, fixes both dates at exactly 10 characters, and caps the text fields at 50, 200
 * or 500 characters. No rule here calls a repository.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Salary.Personnel;
using RENNOTIA.Valtelix.Application.Features.Salary.Personnel.Commands;

namespace RENNOTIA.Valtelix.Application.Features.Salary.Personnel.Commands;

internal sealed class PersonnelCommandValidator : AbstractValidator<PersonnelParamDto>
{
    public PersonnelCommandValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();


        // GreaterThan(0) rejects both 0 and negative codes, so an unset code fails here.
        RuleFor(c => c.CorrespondentCode)
           .GreaterThan(0).WithMessage(translate.GetValue("طرف حساب وارد نشده است"));

        // NotEmpty and Length(10) are separate rules, so a non-empty date of 9 or 11 characters
        // fails only the length rule.
        RuleFor(c => c.StartDateLocal)
            .NotEmpty().WithMessage(translate.GetValue("تاریخ شروع همکاری وارد نشده است"))
            .Length(10).WithMessage(translate.GetValue("تعداد کاراکترهای وارد شده برای تاریخ شروع همکاری نامعتبر است"));

        // MaximumLength accepts null, so these text fields are optional and only their length is
        // bounded: 500 characters passes and 501 fails here.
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

        // Without NotEmpty a null end date passes, but any end date that is given must be exactly
        // 10 characters.
        RuleFor(c => c.EndDateLocal)
          .Length(10).WithMessage(translate.GetValue("تعداد کاراکترهای وارد شده برای تاریخ پایان همکاری نامعتبر است"));


    }
}
