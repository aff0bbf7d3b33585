/*
 * Holds the field rules that the create and update bank account validators share by pulling them
 * in with Include. Name, Summary and Address get required and length checks. Each of the three
 * subsidiary account codes must be positive and must then exist in the subsidiary account
 * repository. Every message passes through ITranslate.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.BorrowOrLoan;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.BankAccount;
using RENNOTIA.Valtelix.Application.Features.Treasury.BankAccount.Commands;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.BankAccount.Validators;

public class BankAccountValidator : AbstractValidator<BankAccountParamDto>
{
    public BankAccountValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        // The unit of work is taken once, when the validator is built, and is captured by the
        // async lambdas below, which run later during validation.
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        RuleFor(c => c.Name).NotEmpty().WithMessage(translate.GetValue("نام حساب بانکی را درست وارد کنید")).MaximumLength(500).WithMessage(translate.GetValue("تعداد کاراکترهای وارد شده برای نام بانک بیش از حد مجاز است"));
        RuleFor(c => c.Summary).MaximumLength(200).WithMessage(translate.GetValue("تعداد کاراکترهای وارد شده برای توضیحات بانک بیش از حد مجاز است"));
        RuleFor(c => c.Address).MaximumLength(200).WithMessage(translate.GetValue("تعداد کاراکترهای وارد شده برای آدرس بانک بیش از حد مجاز است"));


        // CascadeMode.Stop skips the repository lookup once GreaterThan(0) fails. A code of 0
        // yields only the GreaterThan message. A code of 42 with no stored subsidiary account
        // passes the first check and yields the AddFailure message.
        RuleFor(c => c.CashSubsidiaryAccountCode).Cascade(CascadeMode.Stop).GreaterThan(0).WithMessage(translate.GetValue("معین نقدی بانک وارد نشده")).CustomAsync(async (code, context, token) =>
        {
            var subsidiaryAccount = await unitOfWork.SubsidiaryAccountRepository.GetAsync(code);
            if (subsidiaryAccount is null)
            {
                context.AddFailure(translate.GetValue("حساب معین نقدی نامعتبر است"));
            }
        });

        // Same two-stage check as the cash account, applied to the payable cheque subsidiary
        // account code.
        RuleFor(c => c.PayableChequeSubsidiaryAccountCode).Cascade(CascadeMode.Stop).GreaterThan(0).WithMessage(translate.GetValue("معین چک های پرداختنی بانک وارد نشده")).CustomAsync(async (code, context, token) =>
        {
            var subsidiaryAccount = await unitOfWork.SubsidiaryAccountRepository.GetAsync(code);
            if (subsidiaryAccount is null)
            {
                context.AddFailure(translate.GetValue("حساب معین چک های پرداختنی نامعتبر است"));
            }
        });

        // Same two-stage check, applied to the floating cheque subsidiary account code.
        RuleFor(c => c.FloatingChequeSubsidiaryAccountCode).Cascade(CascadeMode.Stop).GreaterThan(0).WithMessage(translate.GetValue("معین چک های در جریان وصول بانک وارد نشده")).CustomAsync(async (code, context, token) =>
        {
            var subsidiaryAccount = await unitOfWork.SubsidiaryAccountRepository.GetAsync(code);
            if (subsidiaryAccount is null)
            {
                context.AddFailure(translate.GetValue("حساب معین چک های در جریان وصول نامعتبر است"));
            }
        });
    }
}
