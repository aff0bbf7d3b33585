/*
 * Validates a request to deposit cheques to a bank. Field rules require cheque codes, a bank
 * account code and a date. An async rule checks each cheque's turnover rows, judged by the row
 * with the highest TrsArticleCode, for a cash desk code and a New or DepositedToBank operation
 * type. Because it uses CustomAsync, it must run through ValidateAsync.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Domain.Enums.Treasury;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Cheque.Commands;

public sealed class DepositeChequeToBankCommandValidator : AbstractValidator<DepositeChequeToBankCommand>
{
    public DepositeChequeToBankCommandValidator(
        IUnitOfWorkContext unitOfWorkContext,
        ITranslate translate)
    {
        // Fetched once per validator instance and captured by the async rule below, so each
        // validation run reuses this unit of work.
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        RuleFor(c => c.ChequeCodes)
            .NotEmpty()
            .WithMessage(translate.GetValue("کد چک دریافتی وارد نشده است"));

        RuleFor(c => c.BankAccountCode)
            .NotEmpty()
            .WithMessage(translate.GetValue("کد بانک وارد نشده است"));

        RuleFor(c => c.Date)
            .NotEmpty()
            .WithMessage(translate.GetValue("تاریخ عملیات وارد نشده است"));

        RuleFor(c => c)
            .CustomAsync(async (command, context, token) =>
            {
                foreach (var chequeCode in command.ChequeCodes ?? [])
                {
                    var turnover = await unitOfWork.TreasuryDocumentRepository.GetChequeInTurnoverAsync(chequeCode);
                    // This failure does not end the loop body. For an unknown code lastTurnover
                    // ends up null, so the cash-desk failure is added too.
                    if (turnover is null || turnover.Any().Not())
                        context.AddFailure(translate.GetValue("کد چک دریافتی اشتباه است"));

                    var lastTurnover = turnover?.OrderByDescending(x => x.TrsArticleCode).FirstOrDefault();


                    if (lastTurnover?.ToCashDeskCode is null)
                        context.AddFailure(translate.GetValue("چک نزد صندوق وجود ندارد"));

                    var state = (TrsOperationType)(lastTurnover?.TrsOperationType ?? 1);
                    if (
                        state is not TrsOperationType.New
                        and not TrsOperationType.DepositedToBank)
                        context.AddFailure(translate.GetValue("چک نزد صندوق وجود ندارد"));
                }
            });
    }
}
