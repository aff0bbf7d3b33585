/*
 * Validates cashing a received cheque that has been sent to a bank. The code and date are
 * required. An async rule loads the received-side turnover rows, takes the one with the highest
 * TrsArticleCode and requires that it has a ToBankAccountCode. It then rejects operation dates
 * before the cheque's due date. No operation type is tested here.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Cheque.Commands
{
    public sealed class FloatChequeCashingCommandValidator : AbstractValidator<CashFloatingChequeCommand>
    {
        public FloatChequeCashingCommandValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            var unitOfWork = unitOfWorkContext.GetUnitOfWork();
            RuleFor(c => c.ChequeCode)
                .NotEmpty()
                .WithMessage(translate.GetValue("کد چک دریافتی وارد نشده است"));

            RuleFor(c => c.Date)
                .NotEmpty()
                .WithMessage(translate.GetValue("تاریخ عملیات وارد نشده است"));
            RuleFor(c => c)
                .CustomAsync(async (command, context, token) =>
                {
                    var turnoverList = await unitOfWork.TreasuryDocumentRepository.GetChequeInTurnoverAsync(command.ChequeCode);
                    // AddFailure does not end the rule, so the checks below still run and can add
                    // further messages.
                    if (turnoverList is null || turnoverList.Any().Not())
                        context.AddFailure(translate.GetValue("کد چک دریافتی اشتباه است"));
                    var turnover = turnoverList.OrderByDescending(x => x.TrsArticleCode).FirstOrDefault();
                    if (turnover is null || turnover.ToBankAccountCode is null)
                        context.AddFailure(translate.GetValue("چک نزد بانک وجود ندارد"));
                    // The strict comparison lets a cheque be cashed on its due date itself.
                    if (turnover?.ChequeDate != null && command.Date < turnover.ChequeDate)
                        context.AddFailure(translate.GetValue("تاریخ عملیات نمیتواند کوچک تر از تاریخ سررسید چک باشد"));
                });
        }
    }

}
