/*
 * Checks the source and destination sides of a fund transfer request before it is saved. A
 * synchronous rule checks which codes are filled in: each side needs some endpoint, one side can't
 * name both a cash desk and a bank account, and a cash desk or bank account can't send to itself.
 * An asynchronous rule then asks the repositories whether each entered code exists. Both rules
 * read the whole object and use the one unit of work taken in the constructor.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.FundTransferRequest;
using RENNOTIA.Valtelix.Application.Features.Treasury.FundTransferRequest.Commands;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.FundTransferRequest.Validators;

/// <summary>
/// Shared rules for fund transfer requests; all failures are gathered rather than stopping at the
/// first one.
/// </summary>
public class FundTransferRequestValidator: AbstractValidator<FundTransferRequestParamDto>
{
    public FundTransferRequestValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        // The unit of work is fetched once, when the validator is built, and the async rule
        // captures it, so every existence check goes through that same instance.
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        // The rule targets the whole object so the lambda can compare fields from the source and
        // destination sides in one place.
        RuleFor(c => c)
            .Custom((c, context) =>
            {
                // At least one source among cash desk, bank account and correspondent has to be
                // given.
                if (c.FromCashDeskCode == null && c.FromBankAccountCode == null && c.FromCorrespondentCode == null)
                {
                    context.AddFailure(translate.CashDeskOrTransmitterBankNotEntered);
                }

                // The destination side gets the same check, so a request with neither side filled
                // in gets two failures.
                if (c.ToCashDeskCode == null && c.ToBankAccountCode == null && c.ToCorrespondentCode == null)
                {
                    context.AddFailure(translate.CashDeskOrTransceiverBankNotEntered);
                }

                // Cash desk and bank account are exclusive on each side, but a correspondent may
                // go with either.
                if (c.FromCashDeskCode != null && c.FromBankAccountCode != null)
                {
                    // Both exclusivity checks can fire together with the same-account checks
                    // below, since every check runs.
                    context.AddFailure(translate.CashDeskOrBankCantTransmitterSameTime);
                }

                if (c.ToCashDeskCode != null && c.ToBankAccountCode != null)
                {
                    context.AddFailure(translate.CashDeskOrBankCantTransceiverSameTime);
                }

                // Only like kinds are compared, so cash desk 5 sending to bank account 5 passes.
                if (c.FromCashDeskCode != null && c.FromCashDeskCode == c.ToCashDeskCode)
                {
                    // The null test matters because two null codes compare equal: FromCashDeskCode
                    // 5 with ToCashDeskCode 5 fails, but null with null passes here.
                    context.AddFailure(translate.SourceAndDestinationAccountsCantBeTheSame);
                }

                // Bank accounts reuse the cash desk message, so the failure text doesn't say which
                // kind of account matched.
                if (c.FromBankAccountCode != null && c.FromBankAccountCode == c.ToBankAccountCode)
                {
                    context.AddFailure(translate.SourceAndDestinationAccountsCantBeTheSame);
                }
            });

        // Existence checks run only for codes that are entered, and each missing entity adds its
        // own failure.
        RuleFor(c => c)
            .CustomAsync(async (command, context, token) =>
            {
                // Each lookup is awaited before the next starts, so at most six repository calls
                // run one at a time, and failures come out in this order.
                if (command.FromCashDeskCode != null)
                {
                    var fromEntityExists = await unitOfWork.CashDeskRepository.IsEntityExistsAsync(command.FromCashDeskCode.Value);
                    if (fromEntityExists.Not())
                    {
                        // The message goes through translate.GetValue as a key, unlike the sync
                        // rule, which reads named properties of translate.
                        context.AddFailure(translate.GetValue("صندوق مبدا وجود ندارد"));
                    }
                }

                if (command.FromBankAccountCode != null)
                {
                    var fromEntityExists = await unitOfWork.BankAccountRepository.IsEntityExistsAsync(command.FromBankAccountCode.Value);
                    if (fromEntityExists.Not())
                    {
                        context.AddFailure(translate.GetValue("حساب بانکی مبدا وجود ندارد"));
                    }
                }

                if (command.ToCashDeskCode != null)
                {
                    var toEntityExists = await unitOfWork.CashDeskRepository.IsEntityExistsAsync(command.ToCashDeskCode.Value);
                    if (toEntityExists.Not())
                    {
                        context.AddFailure(translate.GetValue("صندوق مقصد وجود ندارد"));
                    }
                }

                if (command.ToBankAccountCode != null)
                {
                    var toEntityExists = await unitOfWork.BankAccountRepository.IsEntityExistsAsync(command.ToBankAccountCode.Value);
                    if (toEntityExists.Not())
                    {
                        context.AddFailure(translate.GetValue("حساب بانکی مقصد وجود ندارد"));
                    }
                }

                // Correspondents are checked even when a cash desk or bank account is set on the
                // same side, because the two may appear together.
                if (command.FromCorrespondentCode != null)
                {
                    var fromEntityExists = await unitOfWork.CorrespondentRepository.IsEntityExistsAsync(command.FromCorrespondentCode.Value);
                    if (fromEntityExists.Not())
                    {
                        context.AddFailure(translate.GetValue("طرف حساب مبدا وجود ندارد"));
                    }
                }

                if (command.ToCorrespondentCode != null)
                {
                    var toEntityExists = await unitOfWork.CorrespondentRepository.IsEntityExistsAsync(command.ToCorrespondentCode.Value);
                    if (toEntityExists.Not())
                    {
                        context.AddFailure(translate.GetValue("طرف حساب مقصد وجود ندارد"));
                    }
                }
            });
    }
}
