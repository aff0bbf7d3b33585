/*
 * Validates a document-creation command before it is stored, adding creation-only checks to the
 * shared rules from DocumentValidator. Each rule reads the command from the validation context,
 * queries repositories through one unit of work taken in the constructor, and reports problems
 * with AddFailure using translated messages that carry the document number and, for rows, a
 * 1-based row index. The document state gates the heavier checks. Row link, summary and amount
 * rules, plus the balance, article-count and finalized-ahead checks, run only for Temp or Certain
 * documents. In other states the row check does only the account lookups.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Document;
using RENNOTIA.Valtelix.Application.Enums.Accounting;
using RENNOTIA.Valtelix.Application.Features.Accounting.Document.Validators;
using Tools = RENNOTIA.Valtelix.Application.Utils.Tools;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.Core.Document;

public sealed class CreateDocumentCoreCommandValidator : AbstractValidator<CreateDocumentCommand>
{
    public CreateDocumentCoreCommandValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate,
        ITokenHelper tokenHelper)
    {
        // Fetched once when the validator is built; every async rule below closes over this
        // instance, so they all query through the same unit of work.
        IUnitOfWork unitOfWork = unitOfWorkContext.GetUnitOfWork();

        // Merges the shared document rules into this validator, so their failures are reported
        // with the ones below.
        Include(new DocumentValidator(unitOfWorkContext, translate, tokenHelper));

        RuleFor(c => c.IssuerSystem)
            .IsInEnum()
            .WithMessage(translate.GetValue("سیستم سند نامعتبر است"));

        RuleFor(c => c.Date)
            .CustomAsync(async (date, context, token) =>
            {
                // The command itself, needed for its Number, which every message reports.
                var model = context.InstanceToValidate;

                (DateTime fromDate, DateTime toDate) = Tools.GetDateOfMonth(date.GetPersianDate());

                // Counts stored documents in the month containing the date, using month bounds
                // taken from the date's Persian calendar form.
                long count = await unitOfWork.DocumentRepository.GetCountAsync(fromDate, toDate);
                // The comparison is >=, so the limit counts the documents already stored: with a
                // limit of 100 and 99 stored the command passes, and with 100 stored it fails.
                if (count >= tokenHelper.LoginInfo.HsCountLimit)
                {
                    context.AddFailure(
                        string.Format(
                            translate.GetValue(
                                "سند حسابداری شماره {0}: تعداد سند حسابداری ثبت شده در ماه بیش از حد مجاز است. می توانید با ارتقا محصول خود از قابلیت های بیشتری بهره ببرید"),
                            model.Number));
                }
            });

        RuleFor(c => c.State)
            .Custom((state, context) =>
            {
                var model = context.InstanceToValidate;

                // Rejects values outside the DocumentState enum and also Note, so only defined
                // states other than Note can pass this check.
                if (!Enum.IsDefined(typeof(DocumentState), state) || state == DocumentState.Note)
                    context.AddFailure(
                        string.Format(translate.GetValue("سند حسابداری شماره {0}: وضعیت سند نامعتبر است"), model.Number));

                // A separate check, so a new document can never start as Final even though Final
                // is a defined state.
                if (state == DocumentState.Final)
                    context.AddFailure(
                        string.Format(translate.GetValue("سند حسابداری شماره {0}: امکان ثبت سند با وضعیت نهایی وجود ندارد"),
                            model.Number));
            });

        RuleFor(c => c.Number)
            .CustomAsync(async (number, context, token) =>
            {
                var model = context.InstanceToValidate;

                // The lookup is keyed by fiscal year and number, with a flag that is true only for
                // Note documents. Any header it finds makes the number a duplicate.
                if (await unitOfWork.DocumentRepository.GetHeaderAsync(model.FiscalYear, model.Number,
                        model.State == DocumentState.Note) != null)
                    context.AddFailure(string.Format(
                        translate.GetValue("سند حسابداری شماره {0}: شماره سند تکراری است"), number));
            });

        RuleFor(c => c.Items)
            .CustomAsync(async (items, context, token) =>
            {
                var model = context.InstanceToValidate;

                // A null Items sequence becomes an empty list, so no row is checked and no failure
                // comes from this rule.
                List<DocumentItemParamDto> documentItems = items?.ToList() ?? [];
                for (var i = 0; i < documentItems.Count; i++)
                {
                    DocumentItemParamDto article = documentItems[i];

                    // The return leaves the whole rule, not just this row, so rows after the first
                    // one with no account are not examined.
                    if (article.Account == null)
                    {
                        context.AddFailure(string.Format(
                            translate.GetValue("سند حسابداری شماره {0} ردیف {1}: مشخصات حساب وارد نشده"),
                            model.Number, i + 1));
                        return;
                    }

                    // The subsidiary account is required. Like a missing account, an unknown code
                    // ends the rule at this row, since the link checks below need it.
                    Application.DTOs.Accounting.SubsidiaryAccount.SubsidiaryAccountDto?
                        subsidiaryAccount =
                            await unitOfWork.SubsidiaryAccountRepository.GetAsync(article.Account.SubsidiaryCode);
                    if (subsidiaryAccount == null)
                    {
                        context.AddFailure(string.Format(
                            translate.GetValue("سند حسابداری شماره {0} ردیف {1} حساب معین وارد نشده یا نامعتبر است"),
                            model.Number, i + 1));
                        return;
                    }

                    // These stay null when the row gives no code or the lookup finds nothing, and
                    // the link checks below treat both cases the same.
                    Application.DTOs.Accounting.DetailAccount.DetailAccountDto? detailAccount = null;
                    Application.DTOs.Accounting.DetailAccount.DetailAccountDto? costCenterAccount = null;
                    Application.DTOs.Accounting.DetailAccount.DetailAccountDto? projectAccount = null;
                    if (article.Account.DetailCode != null)
                    {
                        // Unlike a bad subsidiary code, an unknown detail code adds a failure and
                        // checking goes on with the rest of the row.
                        detailAccount = await unitOfWork.DetailAccountRepository.GetByCodeAsync(
                            (long)article.Account.DetailCode);
                        if (detailAccount == null)
                        {
                            context.AddFailure(string.Format(
                                translate.GetValue("سند حسابداری شماره {0}: ردیف {1} حساب تفصیل نامعتبر است"),
                                model.Number, i + 1));
                        }
                    }

                    // Cost center codes are looked up in the same detail account repository and
                    // checked the same way.
                    if (article.Account.CostCenterCode != null)
                    {
                        costCenterAccount = await unitOfWork.DetailAccountRepository.GetByCodeAsync(
                            (long)article.Account.CostCenterCode);
                        if (costCenterAccount == null)
                        {
                            context.AddFailure(string.Format(
                                translate.GetValue("سند حسابداری شماره {0}: ردیف {1} حساب مرکز هزینه نامعتبر است"),
                                model.Number, i + 1));
                        }
                    }

                    // Project codes also come from the detail account repository.
                    if (article.Account.ProjectCode != null)
                    {
                        projectAccount =
                            await unitOfWork.DetailAccountRepository.GetByCodeAsync(
                                (long)article.Account.ProjectCode);
                        if (projectAccount == null)
                        {
                            context.AddFailure(string.Format(
                                translate.GetValue("سند حسابداری شماره {0}: ردیف {1} حساب پروژه نامعتبر است"),
                                model.Number, i + 1));
                        }
                    }

                    // Only Temp and Certain documents must match the subsidiary account's linked
                    // accounts and carry a summary and a one-sided amount.
                    if (model.State == DocumentState.Temp || model.State == DocumentState.Certain)
                    {
                        // The detail accounts linked to this subsidiary code, each with a level.
                        // The Tafsil, CostCenter and Project levels are checked separately below.
                        IEnumerable<Application.DTOs.Accounting.DetailAccount.DetailAccountLiteDto>
                            subsidiaryAccountDetailAccounts =
                                await unitOfWork.SubsidiaryAccountRepository.GetAllLinkedDetailAccount(
                                    article.Account.SubsidiaryCode);

                        // A given detail account must appear among the linked accounts at the
                        // Tafsil level; a matching code at another level does not count.
                        if (detailAccount != null &&
                            !subsidiaryAccountDetailAccounts.Any(x =>
                                x.Code == detailAccount.Code && x.Level == Domain.Enums.Accounting.DetailAccountLevel.Tafsil))
                            context.AddFailure(string.Format(
                                translate.GetValue(
                                    "سند حسابداری شماره {0}: ردیف {1} امکان ثبت تفصیل {2}({3}) برای معین {4}({5}) وجود ندارد"),
                                model.Number, i + 1, detailAccount.Name, detailAccount.Id, subsidiaryAccount.Name,
                                subsidiaryAccount.Code));
                        // Leaving the detail account empty is allowed only when the subsidiary
                        // account has no Tafsil-level links.
                        if (detailAccount == null)
                        {
                            if (subsidiaryAccountDetailAccounts.Any(x =>
                                    x.Level == Domain.Enums.Accounting.DetailAccountLevel.Tafsil))
                                context.AddFailure(string.Format(
                                    translate.GetValue(
                                        "سند حسابداری شماره {0}: ردیف {1} امکان ثبت حساب تفصیل خالی برای معین {2}({3}) وجود ندارد"),
                                    model.Number, i + 1, subsidiaryAccount.Name, subsidiaryAccount.Code));
                        }

                        // The same pairing as for the detail account, at the CostCenter level: a
                        // given cost center must be linked, and an empty one is allowed only if
                        // none is linked.
                        if (costCenterAccount != null &&
                            !subsidiaryAccountDetailAccounts.Any(x =>
                                x.Code == costCenterAccount.Code &&
                                x.Level == Domain.Enums.Accounting.DetailAccountLevel.CostCenter))
                            context.AddFailure(string.Format(
                                translate.GetValue(
                                    "سند حسابداری شماره {0}: ردیف {1} امکان ثبت مرکز هزینه {2}({3}) برای معین {4}({5}) وجود ندارد"),
                                model.Number, i + 1, costCenterAccount.Name, costCenterAccount.Id,
                                subsidiaryAccount.Name, subsidiaryAccount.Code));
                        if (costCenterAccount == null)
                        {
                            if (subsidiaryAccountDetailAccounts.Any(x =>
                                    x.Level == Domain.Enums.Accounting.DetailAccountLevel.CostCenter))
                                context.AddFailure(string.Format(
                                    translate.GetValue(
                                        "سند حسابداری شماره {0}: ردیف {1} امکان ثبت حساب مرکز هزینه خالی برای معین {2}({3}) وجود ندارد"),
                                    model.Number, i + 1, subsidiaryAccount.Name, subsidiaryAccount.Code));
                        }

                        // The same pairing again, at the Project level.
                        if (projectAccount != null &&
                            !subsidiaryAccountDetailAccounts.Any(x =>
                                x.Code == projectAccount.Code &&
                                x.Level == Domain.Enums.Accounting.DetailAccountLevel.Project))
                            context.AddFailure(string.Format(
                                translate.GetValue(
                                    "سند حسابداری شماره {0}: ردیف {1} امکان ثبت مرکز هزینه {2}({3}) برای معین {4}({5}) وجود ندارد"),
                                model.Number, i + 1, projectAccount.Name, projectAccount.Id, subsidiaryAccount.Name,
                                subsidiaryAccount.Code));
                        if (projectAccount == null)
                        {
                            if (subsidiaryAccountDetailAccounts.Any(x =>
                                    x.Level == Domain.Enums.Accounting.DetailAccountLevel.Project))
                                context.AddFailure(string.Format(
                                    translate.GetValue(
                                        "سند حسابداری شماره {0}: ردیف {1} امکان ثبت حساب مرکز هزینه خالی برای معین {2}({3}) وجود ندارد"),
                                    model.Number, i + 1, subsidiaryAccount.Name, subsidiaryAccount.Code));
                        }

                        // Every Temp or Certain row needs a non-empty summary.
                        if (article.Summary.IsEmpty())
                            context.AddFailure(string.Format(
                                translate.GetValue("سند حسابداری شماره {0}: ردیف {1} شرح آرتیکل وارد نشده است"),
                                model.Number, i + 1));

                        // Exactly one side must be positive. Debit 100 with credit 0 passes; 0 and
                        // 0 fails; 50 and 50 fails; a negative debit with credit 0 also fails.
                        if ((article.Debit.ToDecimal() <= 0 && article.Credit.ToDecimal() <= 0) ||
                            (article.Debit.ToDecimal() > 0 && article.Credit.ToDecimal() > 0))
                            context.AddFailure(string.Format(
                                translate.GetValue(
                                    "سند حسابداری شماره {0}: ردیف {1} مبلغ بدهکار و بستانکار درست وارد نشده است"),
                                model.Number, i + 1));
                    }
                }
            });

        // The whole-document checks below run only for Temp and Certain documents.
        When(c => c.State == DocumentState.Temp || c.State == DocumentState.Certain, () =>
        {
            RuleFor(c => c)
                .CustomAsync(async (c, context, token) =>
                {
                    // When Items is null both totals are null and compare equal, so no imbalance
                    // is reported, and the count check below catches that case.
                    decimal? totalDebit = c.Items?.Sum(x => x.Debit);
                    decimal? totalCredit = c.Items?.Sum(x => x.Credit);

                    // Example: rows of debit 100 and credit 60 give totals 100 and 60, so the
                    // document is unbalanced.
                    if (totalDebit != totalCredit)
                    {
                        context.AddFailure(string.Format(
                            translate.GetValue("سند حسابداری شماره {0}: سند تراز نمی باشد"), c.Number));
                    }

                    // A null or one-row document fails even when balanced, since every entry needs
                    // at least two articles.
                    if (c.Items == null || c.Items.Count() < 2)
                    {
                        context.AddFailure(string.Format(
                            translate.GetValue("سند حسابداری شماره {0}: سند باید حداقل شامل دو آرتیکل باشد"), c.Number));
                    }

                    // An unset date, DateTime.MinValue, skips the finalized-ahead lookup, which
                    // needs a real date.
                    if (c.Date != DateTime.MinValue)
                    {
                        // Counts finalized documents after this date in the same fiscal year. Any
                        // such document blocks the new one from being inserted before it.
                        long countAheadOfDateFinalized =
                            await unitOfWork.DocumentRepository.GetAheadFinalizedDocumentCountAsync(c.FiscalYear,
                                c.Date);
                        if (countAheadOfDateFinalized > 0)
                            context.AddFailure(
                                string.Format(
                                    translate.GetValue(
                                        "سند حسابداری شماره {2}: تعداد {0} سند بعداز تاریخ {1} نهایی شده اند امکان ثبت سند وجود ندارد"),
                                    countAheadOfDateFinalized, c.Date.GetSystemDate(), c.Number));
                    }
                });
        });
    }
}
