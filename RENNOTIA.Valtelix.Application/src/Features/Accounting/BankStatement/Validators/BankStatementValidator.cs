/*
 * Validates the parameters of a bank statement request with FluentValidation. Three rules require
 * the bank detail account code, the subsidiary account code and the start date to be non-empty.
 * One async rule over the whole object asks the repositories whether both codes exist. Every
 * message goes through translate.GetValue, with the Persian text as the lookup key.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.BankStatement;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.BankStatement.Validators
{
    public class BankStatementValidator : AbstractValidator<BankStatementParamDto>
    {
        public BankStatementValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            RuleFor(c => c.BankDetailAccountCode)
               .NotEmpty()
               .WithMessage(translate.GetValue("کد تفصیل بانک انتخاب نشده است"));
            
            RuleFor(c => c.SubsidiaryAccountCode)
                         .NotEmpty()
                         .WithMessage(translate.GetValue("کد معین بانک انتخاب نشده است"));
            RuleFor(c => c.StartDate)
                        .NotEmpty()
                        .WithMessage(translate.GetValue("تاریخ شروع مغایرت گیری درست وارد نشده است"));
            RuleFor(c => c)
               .CustomAsync(async (c, context, token) =>
               {
                   // The unit of work is resolved inside the lambda, so each validation run asks
                   // the context for it at that moment rather than once at construction.
                   var unitOfWork = unitOfWorkContext.GetUnitOfWork();
                   if ((await unitOfWork.SubsidiaryAccountRepository.IsEntityExistsAsync(c.SubsidiaryAccountCode)).Not())
                       context.AddFailure(translate.GetValue("کد حساب معین معتبر نیست"));
                   // This check is independent of the subsidiary check above, so one run can
                   // report both codes as unknown.
                   if ((await unitOfWork.DetailAccountRepository.IsEntityExistsAsync(c.BankDetailAccountCode)).Not())
                       context.AddFailure(translate.GetValue("کد حساب تفصیلی معتبر نیست"));
               });
        }
    }
}
