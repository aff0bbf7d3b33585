/*
 * Validates a command that moves received cheques, listed by code, into a cash-floating state on
 * an operation date. Two simple rules require the code list and the date. An async rule then loads
 * each code's incoming turnover rows and takes the latest one. That row must place the cheque at a
 * bank account, and its due date must not be later than the operation date. Failures are collected
 * for every code and do not stop at the first one.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Cheque;
using RENNOTIA.Valtelix.Application.Features.Treasury.Cheque.Commands;
using System;
using System.Collections.Generic;
using System.Linq;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Cheque.Validators
{
    public class CashFloatingChequeValidator : AbstractValidator<CashFloatingChequeCommand>
    {
        public CashFloatingChequeValidator(
            IUnitOfWorkContext unitOfWorkContext,
            ITranslate translate)
        {
            // Resolved once when the validator is built; the async rule captures this instance and
            // reuses it on every validation run.
            var unitOfWork = unitOfWorkContext.GetUnitOfWork();

            RuleFor(c => c.ChequeCodes)
                .NotEmpty()
                .WithMessage(translate.GetValue("کد چک دریافتی وارد نشده است"));

            RuleFor(c => c.Date)
                .NotEmpty()
                .WithMessage(translate.GetValue("تاریخ عملیات وارد نشده است"));

            RuleFor(c => c)
                .CustomAsync(async (command, context, token) =>
                {
                    // گرفتن لیست اطلاعات چک‌های دریافتی برای موجودیت مورد نظر 
                    foreach (var chequeCode in command.ChequeCodes)
                    {
                        IEnumerable<ChequeTurnoverDto>? chequesTurnover = await unitOfWork.TreasuryDocumentRepository.GetChequeInTurnoverAsync(chequeCode);

                        if (chequesTurnover == null || chequesTurnover.Any().Not())
                        {
                            // Nothing returns here, so an unknown code also fails the bank check
                            // below and produces two messages for one cheque.
                            context.AddFailure(string.Format(translate.GetValue("کد چک دریافتی {0} اشتباه است"), chequeCode));
                        }

                        // The highest TrsArticleCode wins: rows numbered 5 and 9 resolve to row 9,
                        // so only the cheque's latest movement decides where it is.
                        var chequeTurnover = chequesTurnover?
                        .OrderByDescending(x => x.TrsArticleCode)//ممکن است دسته ای وارد شده باشد آخرین سند چک  اهمیت دارد
                        .FirstOrDefault();

                        if (chequeTurnover is null || chequeTurnover.ToBankAccountCode is null)
                        {
                            context.AddFailure(string.Format(translate.GetValue("چک با کد {0} نزد بانک وجود ندارد"), chequeCode));
                        }

                        // A null due date skips this check; a due date of the 10th fails against
                        // an operation date of the 9th and passes on the 10th itself.
                        if (chequeTurnover?.ChequeDate != null && command.Date < chequeTurnover.ChequeDate)
                        {
                            context.AddFailure(string.Format(translate.GetValue("تاریخ سررسید چک با کد {0} نمیتواند بزرگ تر از تاریخ عملیات باشد"), chequeCode));
                        }
                    }
                });
        }
    }
}
