/*
 * Runs the refund checks. After the required-field rules, an async rule loads each cheque's
 * turnover rows and takes the one with the highest TrsArticleCode. It fails the cheque when the
 * code is unknown, when that row has no cash desk code, or when its state is not New,
 * DepositedToBank or Expended.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Domain.Enums.Treasury;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Cheque.Commands;

/// <summary>
/// Checks that cheques can be refunded. Only the cheque codes and date are required, and no bank or
/// counterparty is needed.
/// </summary>
public sealed class RefundChequeCommandValidator : AbstractValidator<RefundChequeCommand>
{
    public RefundChequeCommandValidator(
        IUnitOfWorkContext unitOfWorkContext,
        ITranslate translate)
    {
        // Resolved once in the constructor and captured by the lambda below, so validations run
        // with this instance share one unit of work.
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
                foreach (var chequeCode in command.ChequeCodes ?? [])
                {
                    // Each cheque gets its own awaited lookup, and a failure for one cheque does
                    // not skip the others, so every bad code is reported.
                    var turnover = await unitOfWork.TreasuryDocumentRepository.GetChequeInTurnoverAsync(chequeCode);
                    if (turnover is null || turnover.Any().Not())
                        context.AddFailure(translate.GetValue("کد چک دریافتی اشتباه است"));

                    var lastTurnover = turnover?.OrderByDescending(x => x.TrsArticleCode).FirstOrDefault();

                    // A null lastTurnover, from a missing or empty turnover list, also lands here,
                    // so an unknown code reports this and the wrong-code message.
                    if (lastTurnover?.ToCashDeskCode is null)
                        context.AddFailure(translate.GetValue("چک نزد صندوق وجود ندارد"));

                    var state = (TrsOperationType)(lastTurnover?.TrsOperationType ?? 1);
                    if (
                        state
                            is not TrsOperationType.New
                            and not TrsOperationType.DepositedToBank
                            and not TrsOperationType.Expended)
                        context.AddFailure(translate.GetValue("چک نزد صندوق وجود ندارد"));
                }
            });
    }
}
