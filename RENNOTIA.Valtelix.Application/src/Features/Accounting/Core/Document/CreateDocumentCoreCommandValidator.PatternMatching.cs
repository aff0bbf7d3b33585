/*
 * Validates a command that creates an accounting document before it is stored, adding rules on top
 * of the shared `DocumentValidator` rules. The rules check the issuer system and the monthly
 * document quota. They also check the requested state, that the number is unique within its fiscal
 * year, and each item row's accounts and amounts. For `Temp` and `Certain` documents they further
 * check the balance, the item count and any later finalized documents. Every async rule reads
 * through the single unit of work fetched in the constructor. Failure messages pass through
 * `translate` and carry the document number, plus a 1-based row number for item failures.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.DetailAccount;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Document;
using RENNOTIA.Valtelix.Application.Enums.Accounting;
using RENNOTIA.Valtelix.Application.Features.Accounting.Document.Validators;
using RENNOTIA.Valtelix.Application.Utils;
using RENNOTIA.Valtelix.Domain.Enums;
using RENNOTIA.Valtelix.Domain.Enums.Accounting;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.Core.Document;

public sealed class CreateDocumentCoreCommandValidator : AbstractValidator<CreateDocumentCommand>
{
    public CreateDocumentCoreCommandValidator(IUnitOfWorkContext unitOfWorkContext,
                                              ITranslate translate,
                                              ITokenHelper tokenHelper)
    {
        // Fetched once when the validator is built; every async rule below captures this same
        // instance for its repository queries.
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        // Pulls the rules of `DocumentValidator` into this validator, so both rule sets are
        // reported for the same command.
        Include(new DocumentValidator(unitOfWorkContext, translate, tokenHelper));

        RuleFor(c => c.IssuerSystem).IsInEnum().WithMessage(translate.GetValue("سیستم سند نامعتبر است"));

        RuleFor(c => c.Date)
                   .CustomAsync(async (date, context, token) =>
                   {
                       var model          = context.InstanceToValidate;
                       // The range is the Persian-calendar month that contains the document date,
                       // so the quota counts documents per Persian month rather than per Gregorian
                       // month.
                       var (start, end)   = Tools.GetDateOfMonth(date.GetPersianDate());
                       long docCountMonth = await unitOfWork.DocumentRepository.GetCountAsync(start, end);
                       // The failure fires once the month already holds the limit, not only when
                       // it exceeds it: with `HsCountLimit` 100 and 100 existing documents, the
                       // new one is rejected.
                       if (docCountMonth >= tokenHelper.LoginInfo.HsCountLimit)
                       {
                           context.AddFailure(string.Format(translate.GetValue("سند حسابداری شماره {0}: تعداد سند حسابداری ثبت شده در ماه بیش از حد مجاز است. می توانید با ارتقا محصول خود از قابلیت های بیشتری بهره ببرید"), model.Number));
                       }
                   });

        RuleFor(c => c.State).Custom((state, context) =>
        {
            var model = context.InstanceToValidate;
            // `Note` is rejected here alongside undefined enum values, so it never reaches the
            // `Final` branch.
            if (Enum.IsDefined(typeof(DocumentState), state).Not() || state == DocumentState.Note)
            {
                context.AddFailure(string.Format(translate.GetValue("سند حسابداری شماره {0}: وضعیت سند نامعتبر است"), model.Number));
            }
            else if (state == DocumentState.Final)
            {
                context.AddFailure(string.Format(translate.GetValue("سند حسابداری شماره {0}: امکان ثبت سند با وضعیت نهایی وجود ندارد"), model.Number));
            }
        });

        RuleFor(c => c.Number).CustomAsync(async (number, context, token) =>
        {
            var model = context.InstanceToValidate;
            // The lookup is keyed by fiscal year and number, and the third argument is derived
            // from whether the state is `Note`, so the same number can be reused in another fiscal
            // year.
            if (await unitOfWork.DocumentRepository.GetHeaderAsync(model.FiscalYear, model.Number, model.State == DocumentState.Note) is not null)
            {
                context.AddFailure(string.Format(translate.GetValue("سند حسابداری شماره {0}: شماره سند تکراری است"), number));
            }
        });

        RuleFor(c => c.Items).CustomAsync(async (items, context, token) =>
        {
            var            model        = context.InstanceToValidate;
            // A null `Items` becomes an empty list, so this rule then adds no row failures; the
            // item-count check further down reports that case for `Temp` and `Certain` documents.
            List<DocumentItemParamDto> list = items?.ToList() ?? [];
            for (var i = 0; i < list.Count; i++)
            {
                var article = list[i];
                if (article.Account is null)
                {
                    context.AddFailure(string.Format(translate.GetValue("سند حسابداری شماره {0} ردیف {1}: مشخصات حساب وارد نشده"), model.Number, i + 1));
                    // Returning here ends the whole rule, so rows after the first one without an
                    // account are not checked at all.
                    return;
                }

                var subsidiaryAccount = await unitOfWork.SubsidiaryAccountRepository.GetAsync(article.Account.SubsidiaryCode);
                if (subsidiaryAccount is null)
                {
                    context.AddFailure(string.Format(translate.GetValue("سند حسابداری شماره {0} ردیف {1} حساب معین وارد نشده یا نامعتبر است"), model.Number, i + 1));
                    return;
                }

                DetailAccountDto? detailAccount      = null;
                DetailAccountDto? costCenterAccount = null;
                DetailAccountDto? projectAccount          = null;

                // Each optional code is looked up on its own. An unknown code adds a failure but
                // lets checking continue with the variable left null, so the row can then also
                // fail the empty-link checks below.
                if (article.Account.DetailCode.HasValue)
                {
                    detailAccount = await unitOfWork.DetailAccountRepository.GetByCodeAsync(article.Account.DetailCode.Value);
                    if (detailAccount is null)
                    {
                        context.AddFailure(string.Format(translate.GetValue("سند حسابداری شماره {0}: ردیف {1} حساب تفصیل نامعتبر است"), model.Number, i + 1));
                    }
                }

                if (article.Account.CostCenterCode.HasValue)
                {
                    costCenterAccount = await unitOfWork.DetailAccountRepository.GetByCodeAsync(article.Account.CostCenterCode.Value);
                    if (costCenterAccount is null)
                    {
                        context.AddFailure(string.Format(translate.GetValue("سند حسابداری شماره {0}: ردیف {1} حساب مرکز هزینه نامعتبر است"), model.Number, i + 1));
                    }
                }

                if (article.Account.ProjectCode.HasValue)
                {
                    projectAccount = await unitOfWork.DetailAccountRepository.GetByCodeAsync(article.Account.ProjectCode.Value);
                    if (projectAccount is null)
                    {
                        context.AddFailure(string.Format(translate.GetValue("سند حسابداری شماره {0}: ردیف {1} حساب پروژه نامعتبر است"), model.Number, i + 1));
                    }
                }

                // The link, summary and amount checks only run for `Temp` or `Certain` documents;
                // other states stop after the account lookups.
                if (model.State is DocumentState.Temp or DocumentState.Certain)
                {
                    var linkedDetails = await unitOfWork.SubsidiaryAccountRepository.GetAllLinkedDetailAccount(article.Account.SubsidiaryCode);
                    // A supplied detail account must appear among the subsidiary's linked accounts
                    // at the `Tafsil` level, matched by `Code`.
                    if (detailAccount is not null && linkedDetails.Any(x => x.Code == detailAccount.Code && x.Level == DetailAccountLevel.Tafsil).Not())
                    {
                        context.AddFailure(string.Format(translate.GetValue("سند حسابداری شماره {0}: ردیف {1} امکان ثبت تفصیل {2}({3}) برای معین {4}({5}) وجود ندارد"), model.Number, i + 1, detailAccount.Name, detailAccount.Id, subsidiaryAccount.Name, subsidiaryAccount.Code));
                    }

                    // The reverse case: if the subsidiary has any `Tafsil` link, leaving the
                    // detail account empty is itself a failure. The cost-center and project pairs
                    // below follow the same pattern with their own levels.
                    if (detailAccount is null && linkedDetails.Any(x => x.Level == DetailAccountLevel.Tafsil))
                    {
                        context.AddFailure(string.Format(translate.GetValue("سند حسابداری شماره {0}: ردیف {1} امکان ثبت حساب تفصیل خالی برای معین {2}({3}) وجود ندارد"), model.Number, i + 1, subsidiaryAccount.Name, subsidiaryAccount.Code));
                    }

                    if (costCenterAccount is not null && linkedDetails.Any(x => x.Code == costCenterAccount.Code && x.Level == DetailAccountLevel.CostCenter).Not())
                    {
                        context.AddFailure(string.Format(translate.GetValue("سند حسابداری شماره {0}: ردیف {1} امکان ثبت مرکز هزینه {2}({3}) برای معین {4}({5}) وجود ندارد"), model.Number, i + 1, costCenterAccount.Name, costCenterAccount.Id, subsidiaryAccount.Name, subsidiaryAccount.Code));
                    }

                    if (costCenterAccount is null && linkedDetails.Any(x => x.Level == DetailAccountLevel.CostCenter))
                    {
                        context.AddFailure(string.Format(translate.GetValue("سند حسابداری شماره {0}: ردیف {1} امکان ثبت حساب مرکز هزینه خالی برای معین {2}({3}) وجود ندارد"), model.Number, i + 1, subsidiaryAccount.Name, subsidiaryAccount.Code));
                    }

                    if (projectAccount is not null && linkedDetails.Any(x => x.Code == projectAccount.Code && x.Level == DetailAccountLevel.Projects).Not())
                    {
                        context.AddFailure(string.Format(translate.GetValue("سند حسابداری شماره {0}: ردیف {1} امکان ثبت مرکز هزینه {2}({3}) برای معین {4}({5}) وجود ندارد"), model.Number, i + 1, projectAccount.Name, projectAccount.Id, subsidiaryAccount.Name, subsidiaryAccount.Code));
                    }

                    if (projectAccount is null && linkedDetails.Any(x => x.Level == DetailAccountLevel.Projects))
                    {
                        context.AddFailure(string.Format(translate.GetValue("سند حسابداری شماره {0}: ردیف {1} امکان ثبت حساب مرکز هزینه خالی برای معین {2}({3}) وجود ندارد"), model.Number, i + 1, subsidiaryAccount.Name, subsidiaryAccount.Code));
                    }

                    if (article.Summary.IsEmpty())
                    {
                        context.AddFailure(string.Format(translate.GetValue("سند حسابداری شماره {0}: ردیف {1} شرح آرتیکل وارد نشده است"), model.Number, i + 1));
                    }

                    // Exactly one side must be positive. For example, debit 50 with credit 0
                    // passes, while debit 50 with credit 50, or 0 with 0, both fail.
                    if ((article.Debit.ToDecimal() <= 0 && article.Credit.ToDecimal() <= 0) || (article.Debit.ToDecimal() > 0 && article.Credit.ToDecimal() > 0))
                    {
                        context.AddFailure(string.Format(translate.GetValue("سند حسابداری شماره {0}: ردیف {1} مبلغ بدهکار و بستانکار درست وارد نشده است"), model.Number, i + 1));
                    }
                }
            }
        });

        // The whole-document checks apply only to `Temp` and `Certain` documents, matching the
        // per-row condition above.
        When(c => c.State is DocumentState.Temp or DocumentState.Certain, () =>
        {
            RuleFor(c => c).CustomAsync(async (c, context, token) =>
            {
                // For example, debits 100 + 0 against credits 0 + 100 balance. If `Items` is null,
                // both sides are null and compare equal, so only the count check below fires.
                if (c.Items?.Sum(x => x.Debit) != c.Items?.Sum(x => x.Credit))
                {
                    context.AddFailure(string.Format(translate.GetValue("سند حسابداری شماره {0}: سند تراز نمی باشد"), c.Number));
                }

                if (c.Items == null || c.Items.Count() < 2)
                {
                    context.AddFailure(string.Format(translate.GetValue("سند حسابداری شماره {0}: سند باید حداقل شامل دو آرتیکل باشد"), c.Number));
                }

                // An unset date, i.e. `DateTime.MinValue`, skips the finalized-documents lookup
                // entirely.
                if (c.Date != DateTime.MinValue)
                {
                    // Any finalized document in the same fiscal year counted after this date
                    // blocks the insert, and the count is shown in the message.
                    var count = await unitOfWork.DocumentRepository.GetAheadFinalizedDocumentCountAsync(c.FiscalYear, c.Date);
                    if (count > 0)
                    {
                        context.AddFailure(string.Format(translate.GetValue("سند حسابداری شماره {2}: تعداد {0} سند بعداز تاریخ {1} نهایی شده اند امکان ثبت سند وجود ندارد"), count, c.Date.GetSystemDate(), c.Number));
                    }
                }
            });
        });
    }
}
