/*
 * Validates cancelling a single outgoing cheque. The code and date must be present. The cheque's
 * outgoing turnover records are then checked at both ends of their TrsArticleCode order: the
 * latest record must point to a correspondent and have the ChequeOut type, and the earliest must
 * name the issuing bank account.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Domain.Enums.Treasury;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Cheque.Commands;

public sealed class CancelChequeCommandValidator : AbstractValidator<CancelChequeCommand>
{
    public CancelChequeCommandValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {

        var unitOfWork = unitOfWorkContext.GetUnitOfWork();
        RuleFor(c => c.ChequeCode).NotEmpty().WithMessage(translate.GetValue("کد چک پرداختی وارد نشده است"));
        RuleFor(c => c.Date).NotEmpty().WithMessage(translate.GetValue("تاریخ عملیات وارد نشده است"));

        RuleFor(c => c).CustomAsync(async (command, context, token) =>
        {
            var cheques = await unitOfWork.TreasuryDocumentRepository.GetChequeOutTurnoverAsync(command.ChequeCode);
            if (cheques is null || cheques.Any().Not())
            {
                context.AddFailure(translate.GetValue("کد چک پرداختی اشتباه است"));
            }

            // The latest record gives the current holder. For articles 3, 7 and 9, article 9 must
            // have a correspondent.
            var lastCheque = cheques.OrderByDescending(x => x.TrsArticleCode).FirstOrDefault();
            if (lastCheque?.ToCorrespondentCode == null)
            {
                context.AddFailure(translate.GetValue("چک نزد طرف حساب وجود ندارد"));

            }

            // The same list is read in ascending order, so for articles 3, 7 and 9 the first
            // record, article 3, must carry the bank account the cheque was issued from.
            var firstCheque = cheques.OrderBy(x => x.TrsArticleCode).FirstOrDefault();
            if (firstCheque?.FromBankAccountCode == null) 
            {
                context.AddFailure(translate.GetValue("بانک صادر کننده چک نامشخص است"));
            }

            // With no record the fallback is ChequeOut itself, so this check passes and only the
            // earlier failures report the missing cheque.
            var operationType = lastCheque?.TrsOperationType ?? (int)TrsOperationType.ChequeOut;
            if ((operationType == (int)TrsOperationType.ChequeOut).Not())
            {
                context.AddFailure(translate.GetValue("چک نزد طرف حساب وجود ندارد"));
            }
        });
    }
}
