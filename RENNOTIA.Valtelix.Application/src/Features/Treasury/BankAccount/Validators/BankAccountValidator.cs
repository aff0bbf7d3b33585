/*
 * Holds the validation rules shared by bank account create and update requests. The name must be
 * present and within a length limit, and summary and address have length limits. Each of the three
 * subsidiary-account codes must be positive and must exist in the subsidiary account repository.
 * Messages go through the translator once, when the validator is constructed. The unit of work is
 * fetched once and captured by the async rules.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.BankAccount;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.BankAccount.Validators;

public class BankAccountValidator : AbstractValidator<BankAccountParamDto>
{
    public BankAccountValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        // NotEmpty rejects null, empty and whitespace-only names, and the length limit is 500
        // characters.
        RuleFor(c => c.Name)
            .NotEmpty().WithMessage(translate.GetValue("نام حساب بانکی را درست وارد کنید"))
            .MaximumLength(500)
            .WithMessage(translate.GetValue("تعداد کاراکترهای وارد شده برای نام بانک بیش از حد مجاز است"));

        RuleFor(c => c.Summary)
            .MaximumLength(200)
            .WithMessage(translate.GetValue("تعداد کاراکترهای وارد شده برای توضیحات بانک بیش از حد مجاز است"));

        RuleFor(c => c.Address)
            .MaximumLength(200)
            .WithMessage(translate.GetValue("تعداد کاراکترهای وارد شده برای آدرس بانک بیش از حد مجاز است"));


        // With CascadeMode.Stop, the database lookup runs only when the code is greater than zero.
        // A code of 0 gives just the "not entered" message and no query.
        RuleFor(c => c.CashSubsidiaryAccountCode).Cascade(CascadeMode.Stop)
            .GreaterThan(0)
            .WithMessage(translate.GetValue("معین نقدی بانک وارد نشده")).
            CustomAsync(async (code, context, token) =>
            {
                // A null result means no subsidiary account has this code. The failure is added
                // without throwing, so the remaining rules still run and report.
                var account = await unitOfWork.SubsidiaryAccountRepository.GetAsync(code);

                if (account == null)
                {
                    context.AddFailure(translate.GetValue("حساب معین نقدی نامعتبر است"));
                }

            });

        RuleFor(c => c.PayableChequeSubsidiaryAccountCode).Cascade(CascadeMode.Stop)
            .GreaterThan(0)
            .WithMessage(translate.GetValue("معین چک های پرداختنی بانک وارد نشده")).
            CustomAsync(async (code, context, token) =>
            {
                var account = await unitOfWork.SubsidiaryAccountRepository.GetAsync(code);

                if (account == null)
                {
                    context.AddFailure(translate.GetValue("حساب معین چک های پرداختنی نامعتبر است"));
                }

            });

        RuleFor(c => c.FloatingChequeSubsidiaryAccountCode).Cascade(CascadeMode.Stop)
            .GreaterThan(0)
            .WithMessage(translate.GetValue("معین چک های در جریان وصول بانک وارد نشده")).
            CustomAsync(async (code, context, token) =>
            {
                var account = await unitOfWork.SubsidiaryAccountRepository.GetAsync(code);

                if (account == null)
                {
                    context.AddFailure(translate.GetValue("حساب معین چک های در جریان وصول نامعتبر است"));
                }

            });
    }
}
