/*
 * Validates a treasury document edit against the stored document before the edit is applied. A
 * serial rule runs on its own. A chain of two async checks then refuses documents issued from the
 * sale system, duplicate numbers, the monthly document limit, and missing or confirmed documents.
 * It then compares each sent row with its stored source and destination pair, and refuses changing
 * or deleting rows that other rows build on. Every check reads through one unit of work taken when
 * the validator is built.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Utils;
using RENNOTIA.Valtelix.Application.Enums.Treasury;
using RENNOTIA.Valtelix.Domain.Enums;
using RENNOTIA.Valtelix.Domain.Enums.Treasury;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Document.Commands
{
    /// <summary>
    /// Refuses edits that reuse a number, exceed the monthly document limit, touch a confirmed
    /// document, or alter rows whose cheques are used by other rows.
    /// </summary>
    public sealed class UpdateTrsDocumentCommandValidator : AbstractValidator<UpdateTrsDocumentCommand>
    {
        /// <summary>
        /// Only registers rules here; no repository call runs until validation executes the lambdas
        /// below.
        /// </summary>
        public UpdateTrsDocumentCommandValidator(IUnitOfWorkContext unitOfWorkContext,
            ITranslate translate,
            ITokenHelper tokenHelper)
        {
            // This single unit of work is captured by both async lambdas, so every query in one
            // validation run goes through the same instance.
            var unitOfWork = unitOfWorkContext.GetUnitOfWork();

            // This rule is separate from the chain below, so a missing serial is reported but does
            // not keep the chain from running.
            RuleFor(e => e.Serial)
            .NotEmpty().WithMessage(translate.GetValue("سریال سند خزانه وارد نشده است"));

            // Stop cascade: the second check runs only if the first adds no failure.
            RuleFor(c => c)
                .Cascade(CascadeMode.Stop)
                .CustomAsync(async (command, context, token) =>
                {
                    // Documents issued from the sale system may not be edited through the Treasury
                    // module.
                    if (command.IssuerSystem == SystemModule.Treasury)
                    {
                        // The query takes a collection of serials, so the one serial is wrapped in
                        // an array.
                        var linkedSale = await unitOfWork.TreasuryDocumentRepository.GetLinkSaleSystemAsync(new[] { command.Serial });

                        // Any linked sale record is enough to refuse the edit; an empty result
                        // lets the chain go on to the second check.
                        if (linkedSale.IsNotEmpty())
                        {
                            context.AddFailure(string.Format(
                                translate.GetValue("سند خزانه به سریال {0} از سیستم خرید و فروش صادر شده. امکان ویرایش از سیستم خزانه وجود ندارد"),
                                command.Serial));
                        }
                    }
                })
                .CustomAsync(async (command, context, token) =>
                {
                    // A null number skips the duplicate lookup entirely.
                    if (command.Number is not null
                    && await unitOfWork.TreasuryDocumentRepository.IsNumberExistsAsync(command.Number.Value, command.Serial))
                    {
                        // No return follows, so a duplicate number is reported together with
                        // whatever the later checks find.
                        context.AddFailure(translate.DocumentNumberIsDuplicate);
                    }

                    // The limit counts documents in the Persian calendar month of the new date,
                    // leaving out this document's own serial.
                    var (startPersianDateOfMonth, endPersianDateOfMonth) = command.Date.GetPersianDate().GetDateOfMonth();

                    // The range comes from the month of the new date, not the stored date, so
                    // moving a document into a full month is refused.
                    var count = await unitOfWork.TreasuryDocumentRepository.GetCountAsync(startPersianDateOfMonth, endPersianDateOfMonth, command.Serial);

                    // Reaching the limit ends the check, so existence and confirmation are not
                    // reported in the same response.
                    if (count >= tokenHelper.LoginInfo.DpCountLimit)
                    {
                        // For example, with a limit of 100 and 100 other documents already in that
                        // month, the count equals the limit and the edit is refused.
                        context.AddFailure(translate.MaxDocCountLimit);
                        return;
                    }

                    // The document is read again here, independently of the handler, to check that
                    // it exists and whether it is confirmed.
                    var doc = await unitOfWork.TreasuryDocumentRepository.GetAsync(command.Serial);

                    if (doc is null)
                    {
                        // Row checks need the stored rows, so a missing document ends the check.
                        context.AddFailure(translate.GetValue("سند خزانه مورد نظر وجود ندارد"));
                        return;
                    }

                    // A confirmed document ends the check before any row is compared, so row-level
                    // failures are not reported for it.
                    if (doc.IsConfirmed)
                    {
                        context.AddFailure(string.Format(translate.Format_TreasuryDocumentNumber_Verified_EditImpossible, doc.Number));
                        return;
                    }

                    // Stored rows come in pairs: the source side has no link code and the
                    // destination side links to its code.
                    var currentItems = (await unitOfWork.TreasuryDocumentRepository.GetAllItemsAsync(command.Serial)).Result;

                    // Rows without a code are new and have no stored pair to compare.
                    foreach (var item in command.Items.Where(x => x.Code is not null))
                    {
                        // The source half is the row carrying the code itself with no link code;
                        // the destination half is found by its link code alone.
                        var fromItem = currentItems.FirstOrDefault(x => x.Code == item.Code && x.LinkCode is null);
                        // Both halves of the pair must exist, otherwise the row is reported as
                        // missing.
                        var toItem = currentItems.FirstOrDefault(x => x.LinkCode == item.Code);

                        // A missing pair adds one failure for that row, and the loop moves on to
                        // the next row.
                        if (fromItem is null || toItem is null)
                        {
                            context.AddFailure(string.Format(
                                translate.GetValue("آرتیکل خزانه با کد {0} وجود ندارد"),
                                item.Code));
                        }
                        else
                        {
                            // The stored operation code is cast to the enum so it can be compared
                            // with the type sent in the request.
                            var operationType = (TrsOperationType)fromItem.TrsOperationTypeCode;

                            // The operation type of an existing row is fixed.
                            if (operationType != item.TrsOperationType)
                            {
                                context.AddFailure(string.Format(
                                    translate.GetValue("ردیف {0} امکان تغییر نوع عملیات وجود ندارد"),
                                    item.Code));
                            }
                            else
                            {
                                // A cheque already on the destination side cannot be dropped by
                                // sending the row without cheque data.
                                if (operationType is TrsOperationType.CashIn && toItem.ChequeCode is not null
                                && item.ChequeIn is null)
                                {
                                    context.AddFailure(string.Format(
                                    translate.GetValue("ردیف {0} امکان حذف چک دریافتی وجود ندارد"),
                                    item.Code));
                                }

                                // Like the received-cheque rule above, this only applies when the
                                // stored destination row actually holds a cheque.
                                if (operationType is TrsOperationType.CashOut && toItem.ChequeCode is not null
                                && item.ChequeOut is null)
                                {
                                    context.AddFailure(string.Format(
                                    translate.GetValue("ردیف {0} امکان حذف چک پرداختی وجود ندارد"),
                                    item.Code));
                                }

                                // Double negation: this block runs only when another row is based
                                // on this one; then customer, accounts, cheque details, amount and
                                // currency are frozen.
                                if (!(await unitOfWork.TreasuryDocumentRepository.HasLinkItemAsync(toItem.Code)).Not())
                                {
                                    // For a received cheque the customer and accounts sit on the
                                    // source side and the cash desk and cheque details on the
                                    // destination side. Rows with neither cheque skip both blocks
                                    // and are only checked for amount and currency.
                                    if (item.ChequeIn is not null)
                                    {
                                        // A stored row without a correspondent accepts any
                                        // customer.
                                        if (fromItem.CorrespondentCode is not null && item.From.Code != fromItem.CorrespondentCode)
                                        {
                                            context.AddFailure(string.Format(translate.TrsArticleLink_Change_Customer, item.Code));
                                        }

                                        // Unlike the customer check, this comparison has no null
                                        // exemption, so a stored null cash desk only matches a
                                        // null code in the request.
                                        if (item.To.Code != toItem.CashDeskCode)
                                        {
                                            context.AddFailure(string.Format(
                                                translate.TrsArticleLink_Change_CashDesk,
                                                item.Code));
                                        }

                                        // These are nullable comparisons of the raw request codes
                                        // with the stored ones: null on both sides counts as
                                        // equal, and null on one side counts as a change.
                                        if (item.From.SubsidiaryCode != fromItem.SubsidiaryAccountCode)
                                        {
                                            context.AddFailure(string.Format(translate.TrsArticleLink_Change_FromMoain, item.Code));
                                        }

                                        if (item.From.CostCenterCode != fromItem.CostCenterAccountCode)
                                        {
                                            context.AddFailure(string.Format(translate.TrsArticleLink_Change_FromCostCenter, item.Code));
                                        }

                                        if (item.From.ProjectCode != fromItem.ProjectAccountCode)
                                        {
                                            context.AddFailure(string.Format(translate.TrsArticleLink_Change_FromProject, item.Code));
                                        }

                                        // Cheque date, number, type and bank are taken from the
                                        // destination row, where the cheque data is stored.
                                        if (item.ChequeIn.Date != toItem.ChequeDate)
                                        {
                                            context.AddFailure(string.Format(translate.TrsArticleLink_Change_ChequeDate, item.Code));
                                        }
                                        if (item.ChequeIn.Number != toItem.ChequeNumber)
                                        {
                                            context.AddFailure(string.Format(translate.TrsArticleLink_Change_ChequeNo, item.Code));
                                        }
                                        // The stored type is held as a number and cast to the enum
                                        // before comparing.
                                        if (item.ChequeIn.Type != (ChequeType)toItem.ChequeType)
                                        {
                                            context.AddFailure(string.Format(translate.GetValue("آرتیکل با کد {0} مبنای آرتیکل دیگری قرار گرفته امکان تغییر نوع چک وجود ندارد"),
                                                item.Code));
                                        }

                                        // String inequality here is ordinal, so any difference in
                                        // case or spacing counts as a change of bank name.
                                        if (item.ChequeIn.BankName != toItem.BankName)
                                        {
                                            context.AddFailure(string.Format(translate.TrsArticleLink_Change_BankName, item.Code));
                                        }
                                    }

                                    // Paid cheques check customer, bank account, destination
                                    // accounts, date, number and type; the bank name is not
                                    // compared.
                                    if (item.ChequeOut is not null)
                                    {
                                        // For paid cheques the correspondent sits on the
                                        // destination side and the bank account on the source
                                        // side, the reverse of received cheques.
                                        if (toItem.CorrespondentCode is not null && item.To.Code != toItem.CorrespondentCode)
                                        {
                                            context.AddFailure(string.Format(translate.TrsArticleLink_Change_Customer, item.Code));
                                        }

                                        // The source code must equal the stored bank account code;
                                        // there is no null exemption as there is for the customer.
                                        if (item.From.Code != fromItem.BankAccountCode)
                                        {
                                            context.AddFailure(string.Format(translate.TrsArticleLink_Change_Bank, item.Code));
                                        }

                                        // Here the destination side's accounts are compared, the
                                        // reverse of the received-cheque block, which compares the
                                        // source side.
                                        if (item.To.SubsidiaryCode != toItem.SubsidiaryAccountCode)
                                        {
                                            context.AddFailure(string.Format(translate.TrsArticleLink_Change_FromMoain, item.Code));
                                        }

                                        if (item.To.CostCenterCode != toItem.CostCenterAccountCode)
                                        {
                                            context.AddFailure(string.Format(translate.TrsArticleLink_Change_FromCostCenter, item.Code));
                                        }

                                        if (item.To.ProjectCode != toItem.ProjectAccountCode)
                                        {
                                            context.AddFailure(string.Format(translate.TrsArticleLink_Change_FromProject, item.Code));
                                        }

                                        if (item.ChequeOut.Date != toItem.ChequeDate)
                                        {
                                            context.AddFailure(string.Format(translate.TrsArticleLink_Change_ChequeDate, item.Code));
                                        }
                                        if (item.ChequeOut.Number != toItem.ChequeNumber)
                                        {
                                            context.AddFailure(string.Format(translate.TrsArticleLink_Change_ChequeNo, item.Code));
                                        }

                                        if (item.ChequeOut.Type != (ChequeType)toItem.ChequeType)
                                        {
                                            context.AddFailure(string.Format(translate.GetValue("آرتیکل با کد {0} مبنای آرتیکل دیگری قرار گرفته امکان تغییر نوع چک وجود ندارد"),
                                                item.Code));
                                        }
                                    }

                                    // The amount is compared with the source row; a changed amount
                                    // with a rate usually fails this check and the base-amount
                                    // check, so the price message can appear twice for one row.
                                    if (item.Amount != fromItem.Amount)
                                    {
                                        context.AddFailure(string.Format(translate.TrsArticleLink_Change_Price, item.Code));
                                    }

                                    // These are copied so the base amount below is derived from
                                    // the values sent in the request.
                                    var amount = item.Amount;
                                    var currencyRate = item.CurrencyRate;

                                    // Without a rate the base amount is null, so it matches only a
                                    // stored null base amount; for example 100 at rate 2.5 must
                                    // equal a stored 250.
                                    decimal? baseAmount = currencyRate is not null
                                        ? amount * currencyRate.GetValueOrDefault() : null;

                                    // For nullable decimals, null against null counts as equal, so
                                    // a row with no rate passes when the stored base amount is
                                    // also null.
                                    if (baseAmount != fromItem.BaseAmount)
                                    {
                                        context.AddFailure(string.Format(translate.TrsArticleLink_Change_Price, item.Code));
                                    }

                                    // The currency type is compared as sent, so a null in the
                                    // request matches only a stored null and not a stored
                                    // base-currency code.
                                    if (item.CurrencyTypeCode != fromItem.CurrencyTypeCode)
                                    {
                                        context.AddFailure(string.Format(translate.TrsArticleLink_Change_Currency, item.Code));
                                    }
                                }

                            }
                        }
                    }

                    // Stored source rows missing from the request are being deleted; this is
                    // refused when another row is based on them.
                    var linkItems = currentItems.Where(x => !x.LinkCode.HasValue && command.Items.Any(y => y.Code == x.Code).Not());
                    // Each stored source row that is absent from the request is checked on its
                    // own.
                    foreach (var linkItem in linkItems)
                    {
                        // Unlike the row loop above, which checks the destination row's code, this
                        // check uses the source row's own code.
                        if ((await unitOfWork.TreasuryDocumentRepository.HasLinkItemAsync(linkItem.Code)))
                        {
                            // The message names no row, so several blocked deletions add the same
                            // text more than once.
                            context.AddFailure(translate.GetValue("چک در عملیات شرکت کرده امکان حذف آرتیکل خزانه وجود ندارد"));
                        }
                    }
                });
        }
    }
}
