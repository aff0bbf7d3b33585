/*
 * Validates a request to expend cheques to a correspondent. Field rules require cheque codes, a
 * correspondent code, a destination subsidiary account code and a date. An async rule checks every
 * listed cheque against its turnover rows. Unlike the bank-deposit rule, a cheque whose deciding
 * row is Expended also passes.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Domain.Enums.Treasury;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Cheque.Commands;

public sealed class ExpendChequeToCorrespondentCommandValidator : AbstractValidator<ExpendChequeToCorrespondentCommand>
{
    public ExpendChequeToCorrespondentCommandValidator(
        IUnitOfWorkContext unitOfWorkContext,
        ITranslate translate)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        RuleFor(c => c.ChequeCodes)
            .NotEmpty()
            .WithMessage(translate.GetValue("کد چک وارد نشده"));

        RuleFor(c => c.CorrespondentCode)
            .NotEmpty()
            .WithMessage(translate.GetValue("کد طرف حساب وارد نشده"));

        RuleFor(c => c.SubsidiaryAccountCode)
            .NotEmpty()
            .WithMessage(translate.GetValue("کد حساب معین مقصد وارد نشده"));

        RuleFor(c => c.Date)
            .NotEmpty()
            .WithMessage(translate.GetValue("تاریخ عملیات وارد نشده است"));

        RuleFor(c => c)
            .CustomAsync(async (command, context, token) =>
            {
                // The empty fallback keeps a null ChequeCodes from throwing here and leaves that
                // case to the NotEmpty rule. Each code costs one repository call, awaited in
                // order.
                foreach (var chequeCode in command.ChequeCodes ?? [])
                {
                    var turnover = await unitOfWork.TreasuryDocumentRepository.GetChequeInTurnoverAsync(chequeCode);
                    if (turnover is null || turnover.Any().Not())
                        context.AddFailure(translate.GetValue("کد چک اشتباه است"));

                    // Orders by TrsArticleCode descending, so with rows coded 10, 12 and 15 the
                    // row coded 15 decides both the cash-desk and state checks.
                    var lastTurnover = turnover?.OrderByDescending(x => x.TrsArticleCode).FirstOrDefault();

                    if (lastTurnover?.ToCashDeskCode is null)
                        context.AddFailure(translate.GetValue("چک نزد صندوق وجود ندارد"));

                    var state = (TrsOperationType)(lastTurnover?.TrsOperationType ?? 1);
                    // Any operation type other than these three reuses the cash-desk message, so
                    // both failures read the same.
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
