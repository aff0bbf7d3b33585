/*
 * Validates a command that pays out issued cheques, listed by code, on an operation date. Beyond
 * requiring the codes and the date, an async rule loads each code's outgoing turnover rows and
 * takes the one with the highest TrsArticleCode. That row must show the cheque with a
 * counterparty, unless it is an opening-period cheque. Its operation type must be a payment, and
 * its due date must not be later than the operation date.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Cheque;
using RENNOTIA.Valtelix.Application.Enums.Treasury;
using RENNOTIA.Valtelix.Application.Features.Treasury.Cheque.Commands;
using RENNOTIA.Valtelix.Domain.Enums.Treasury;
using System;
using System.Collections.Generic;
using System.Linq;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Cheque.Validators
{
    public class CashPaymentChequeValidator : AbstractValidator<CashPaymentChequeCommand>
    {
        public CashPaymentChequeValidator(
            IUnitOfWorkContext unitOfWorkContext,
            ITranslate translate)
        {
            var unitOfWork = unitOfWorkContext.GetUnitOfWork();

            RuleFor(c => c.ChequeCodes)
                .NotEmpty()
                .WithMessage(translate.GetValue("کد چک پرداختی وارد نشده است"));

            RuleFor(c => c.Date)
                .NotEmpty()
                .WithMessage(translate.GetValue("تاریخ عملیات وارد نشده است"));

            RuleFor(c => c)
                .CustomAsync(async (command, context, token) =>
                {
                    foreach (var chequeCode in command.ChequeCodes)
                    {
                        // Queries the outgoing side, whereas the floating validator reads incoming
                        // turnover for received cheques.
                        IEnumerable<ChequeTurnoverDto>? chequesTurnover = await unitOfWork.TreasuryDocumentRepository.GetChequeOutTurnoverAsync(chequeCode);

                        if (chequesTurnover == null || chequesTurnover.Any().Not())
                        {
                            // Processing continues after this failure, so the checks below still
                            // run on a null or empty result.
                            context.AddFailure(string.Format(translate.GetValue("کد چک پرداختی {0} اشتباه است"), chequeCode));
                        }

                        var chequeTurnover = chequesTurnover?
                        .OrderByDescending(x => x.TrsArticleCode)//ممکن است دسته ای وارد شده باشد آخرین سند چک  اهمیت دارد
                        .FirstOrDefault();

                        // With no turnover the left side is null, which never equals the opening
                        // value. The block therefore runs and the null check inside adds a second
                        // failure. Only a found opening-period cheque skips the counterparty
                        // requirement.
                        if (chequeTurnover?.ChequeType != ChequeType.Opening.ToInt(-1))//چک اول دوره
                        {
                            //یعنی چک هیچ بار در گردش نبوده
                            if (chequeTurnover is null || chequeTurnover.ToCorrespondentCode is null)
                            {
                                context.AddFailure(string.Format(translate.GetValue("چک با کد {0} نزد طرف حساب وجود ندارد"), chequeCode));
                            }
                        }

                        // A missing turnover or operation type is treated as a payment and passes.
                        // Any other type fails with the same counterparty message as above.
                        if (((chequeTurnover?.TrsOperationType ?? (int)TrsOperationType.Payment) == (int)TrsOperationType.Payment).Not())
                        {
                            context.AddFailure(string.Format(translate.GetValue("چک با کد {0} نزد طرف حساب وجود ندارد"), chequeCode));
                        }

                        if (chequeTurnover?.ChequeDate != null && command.Date < chequeTurnover.ChequeDate)
                        {
                            // Unlike the other messages, this one is not formatted with the cheque
                            // code, so it reads the same for every failing code.
                            context.AddFailure(translate.GetValue("تاریخ عملیات نمیتواند کوچک تر از تاریخ سررسید چک باشد"));
                        }
                    }
                });
        }
    }
}
