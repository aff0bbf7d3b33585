/*
 * Holds the shared rules for bank statement parameters. Both account codes and the start date must
 * be present, both accounts must exist, and the start date text must convert to a usable system
 * date. Other validators reuse these rules through Include, as the update validator does.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.BankStatement;
using System;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.BankStatement.Commands
{
    sealed class BankStatementCommandValidator : AbstractValidator<BankStatementParamDto>
    {
        public BankStatementCommandValidator(IUnitOfWorkContext unitOfWorkContext, 
            ITranslate translate)
        {
            var unitOfWork = unitOfWorkContext.GetUnitOfWork();
            // NotEmpty rejects the property type's default value. These rules are separate from
            // the existence lookups below, and those lookups run either way.
            RuleFor(c => c.BankDetailAccountCode).NotEmpty().WithMessage(translate.TafsilBankCodeNotSelected);
            RuleFor(c => c.SubsidiaryAccountCode).NotEmpty().WithMessage(translate.MoainBankCodeNotSelected);
            RuleFor(c => c.StartDateLocal).NotEmpty().WithMessage(translate.StartConflictDateNotEnteredCorrectly);

            RuleFor(c => c)
                .CustomAsync(async (c, context, token) =>
                {
                    
                   
                    // Existence is checked through the repositories, so a code that is present but
                    // matches no account still fails.
                    if ((await unitOfWork.SubsidiaryAccountRepository.IsEntityExistsAsync(c.SubsidiaryAccountCode)).Not())
                    {
                        context.AddFailure(translate.GetValue("کد حساب معین معتبر نیست"));
                       
                    }

                    if ((await unitOfWork.DetailAccountRepository.IsEntityExistsAsync(c.BankDetailAccountCode)).Not())
                    {
                        context.AddFailure(translate.GetValue("کد حساب تفصیلی معتبر نیست"));
                       
                    }

                    // The local date text is converted with GetSystemDate, and a null result or
                    // DateTime.MinValue counts as a failed conversion.
                    var startDate = c.StartDateLocal.GetSystemDate() ;
                        if ((startDate  == null) || (startDate == DateTime.MinValue))
                        {
                            context.AddFailure(translate.GetValue("تاریخ شروع مغایرت گیری معتبر نیست"));
                            return;
                        }
                });
        }
    }
}
