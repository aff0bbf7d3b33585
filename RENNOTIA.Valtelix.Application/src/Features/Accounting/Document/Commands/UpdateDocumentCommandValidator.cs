/*
 * Validates an accounting-document update. It requires a current number and a defined current
 * state, and refuses any fiscal year other than the session's current year. For Temp or Certain
 * documents it also requires debits equal to credits over at least two rows. An asynchronous rule
 * on Items then gets a unit of work, reports a document already certain for the current number and
 * year, and walks each row. For each row it resolves the subsidiary account and any detail,
 * cost-center or project account through repositories, then checks links, summary and amounts.
 * Each failure is a translated message carrying the document number and, for rows, the one-based
 * row number.
 */
using FluentValidation;
using Mapster;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.DetailAccount;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Document;
using RENNOTIA.Valtelix.Application.Enums.Accounting;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.Document.Commands;

#region Command
#endregion

#region Validator

/// <summary>
/// Rules are registered in the constructor, and the lambdas capture the injected services, which
/// are only used when a command is validated.
/// </summary>
public sealed class UpdateDocumentCommandValidator : AbstractValidator<UpdateDocumentCommand>
{
    public UpdateDocumentCommandValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate,
        ITokenHelper tokenHelper)
    {
        // For a numeric field NotEmpty rejects only the default value 0. The same number is later
        // paired with FiscalYear to ask whether the stored document is already certain.
        RuleFor(c => c.CurrentNumber)
            .NotEmpty()
            .WithMessage(translate.GetValue("شماره فعلی سند وارد نشده است"));

        // IsInEnum rejects values cast into DocumentState that match no declared member, so the
        // state checks below only ever see named states.
        RuleFor(c => c.CurrentState)
            .IsInEnum()
            .WithMessage(translate.GetValue("وضعیت فعلی سند نامعتبر است"));

        RuleFor(c => c)
            .Custom((command, context) =>
            {
                // The command's fiscal year is compared with the logged-in user's current year
                // after ToShort, so a command for any other year fails whatever its state.
                if (command.FiscalYear != tokenHelper.LoginInfo.CurrentYear.ToShort())
                {
                    context.AddFailure(translate.GetValue(
                        "امکان ویرایش سند در سالی به جز سال مالی جاری وجود ندارد"));
                }
            });

        // The balance and row-count rules only apply when the current state is Temp or Certain.
        // Other states skip them entirely.
        When(c => c.CurrentState is DocumentState.Temp or DocumentState.Certain, () =>
        {
            RuleFor(c => c)
                .Custom((command, context) =>
                {
                    // The sums of Debit and Credit are compared. For example, rows 100/0 and 0/90
                    // give 100 against 90 and fail. When Items is null both sums are null and
                    // compare equal, so that case is reported only by the count check below.
                    if (command.Items?.Sum(x => x.Debit) != command.Items?.Sum(x => x.Credit))
                    {
                        context.AddFailure(string.Format(
                            translate.GetValue(
                                "سند حسابداری شماره {0}: سند تراز نمی باشد"),
                            command.Number));
                    }

                    // A null Items or fewer than two rows fails. An empty document therefore gets
                    // this message but passes the balance check, since 0 equals 0.
                    if (command.Items is null || command.Items.Count() < 2)
                    {
                        context.AddFailure(string.Format(
                            translate.GetValue("سند حسابداری شماره {0}: سند باید حداقل شامل دو آرتیکل باشد"),
                            command.Number));
                    }
                });
        });

        // All per-row checks sit in one async rule on Items. The full command is read from the
        // context to reach CurrentNumber, FiscalYear, Number and CurrentState.
        RuleFor(c => c.Items)
            .CustomAsync(async (items, context, token) =>
                {
                    var unitOfWork = unitOfWorkContext.GetUnitOfWork();
                    var model = context.InstanceToValidate;

                    // اطمینان از عدم وضعیت قطعی قبلی سند حسابداری
                    if (await unitOfWork.DocumentRepository.IsCertainedAsync(model.CurrentNumber, model.FiscalYear))
                    {
                        // This failure is added regardless of CurrentState, and the row checks
                        // below still run afterwards.
                        context.AddFailure(
                            string.Format(
                                translate.GetValue(
                                    "سند حسابداری شماره {0} در وضعیت قطعی قرار دارد امکان ویرایش وجود ندارد"),
                                model.Number));
                    }

                    // A null Items becomes an empty list, so the loop does not run and no row
                    // failures are added.
                    var articles = items?.ToList() ?? new List<DocumentItemParamDto>();

                    // Messages report i + 1, so the first row appears as row 1.
                    for (var i = 0; i < articles.Count; i++)
                    {
                        var article = articles[i];

                        if (article.Account is null)
                        {
                            context.AddFailure(string.Format(
                                translate.GetValue("سند حسابداری شماره {0} ردیف {1}: مشخصات حساب وارد نشده"),
                                model.Number,
                                i + 1));
                            // Returning here ends the whole async rule. Rows after the first one
                            // without an account are not checked at all.
                            return;
                        }

                        // The subsidiary account is loaded by the row's SubsidiaryCode. Its Name
                        // and Code are used in the linkage messages below.
                        var subsidiaryAccount = await unitOfWork.SubsidiaryAccountRepository.GetAsync(
                            article.Account.SubsidiaryCode);
                        if (subsidiaryAccount is null)
                        {
                            context.AddFailure(string.Format(
                                translate.GetValue(
                                    "سند حسابداری شماره {0} ردیف {1} حساب معین وارد نشده یا نامعتبر است"),
                                model.Number,
                                i + 1));
                            // As with a missing account, an unknown subsidiary stops checking of
                            // this row and all later rows.
                            return;
                        }

                        // Each slot stays null when no code is given or when its lookup finds
                        // nothing. The linkage checks below treat both cases alike, as an empty
                        // slot.
                        var detailAccount = default(DetailAccountDto?);
                        var costCenterAccount = default(DetailAccountDto?);
                        var projectAccount = default(DetailAccountDto?);
                        // Detail, cost-center and project codes are all resolved through
                        // DetailAccountRepository.GetByCodeAsync. An unknown code adds a failure,
                        // but the row keeps being checked.
                        if (article.Account.DetailCode.HasValue)
                        {
                            detailAccount = await unitOfWork.DetailAccountRepository.GetByCodeAsync(
                                article.Account.DetailCode.Value);

                            if (detailAccount is null)
                            {
                                context.AddFailure(string.Format(
                                    translate.GetValue(
                                        "سند حسابداری شماره {0}: ردیف {1} حساب تفصیل نامعتبر است"),
                                    model.Number,
                                    i + 1));
                            }
                        }

                        if (article.Account.CostCenterCode.HasValue)
                        {
                            costCenterAccount = await unitOfWork.DetailAccountRepository.GetByCodeAsync(
                                article.Account.CostCenterCode.Value);
                            if (costCenterAccount is null)
                            {
                                context.AddFailure(string.Format(
                                    translate.GetValue(
                                        "سند حسابداری شماره {0}: ردیف {1} حساب مرکز هزینه نامعتبر است"),
                                    model.Number,
                                    i + 1));
                            }
                        }

                        if (article.Account.ProjectCode.HasValue)
                        {
                            projectAccount = await unitOfWork.DetailAccountRepository.GetByCodeAsync(
                                article.Account.ProjectCode.Value);
                            if (projectAccount is null)
                            {
                                context.AddFailure(string.Format(
                                    translate.GetValue(
                                        "سند حسابداری شماره {0}: ردیف {1} حساب پروژه نامعتبر است"),
                                    model.Number,
                                    i + 1));
                            }
                        }

                        // Linkage, summary and amount checks for a row run only for Temp or
                        // Certain documents. Other states only get the account lookups above.
                        if (model.CurrentState is DocumentState.Temp or DocumentState.Certain)
                        {
                            // The subsidiary's linked accounts drive both directions of each
                            // check. A filled slot must appear among them at the matching level.
                            // An empty slot is refused when any link exists at that level.
                            var linkedDetailAccounts = await unitOfWork.SubsidiaryAccountRepository
                                .GetAllLinkedDetailAccount(
                                    article.Account.SubsidiaryCode);

                            // The row fails when no linked entry has the same code at level
                            // DetailAccount. For example, detail code 5 passes only if a
                            // DetailAccount-level link with Code 5 exists.
                            if (detailAccount is not null && linkedDetailAccounts.Any(x => x.Code == detailAccount.Code
                                    && x.Level is Domain.Enums.Accounting.DetailAccountLevel.DetailAccount).Not())
                            {
                                context.AddFailure(string.Format(
                                    translate.GetValue(
                                        "سند حسابداری شماره {0}: ردیف {1} امکان ثبت تفصیل {2}({3}) برای معین {4}({5}) وجود ندارد"),
                                    model.Number,
                                    i + 1, detailAccount.Name, detailAccount.Id, subsidiaryAccount.Name,
                                    subsidiaryAccount.Code));
                            }

                            // An empty detail slot fails when the subsidiary has any
                            // DetailAccount-level link. A subsidiary with no such links accepts
                            // rows without a detail account.
                            if (detailAccount is null)
                            {
                                if (linkedDetailAccounts.Any(x
                                        => x.Level is Domain.Enums.Accounting.DetailAccountLevel.DetailAccount))
                                {
                                    context.AddFailure(string.Format(
                                        translate.GetValue(
                                            "سند حسابداری شماره {0}: ردیف {1} امکان ثبت حساب تفصیل خالی برای معین {2}({3}) وجود ندارد"),
                                        model.Number,
                                        i + 1, subsidiaryAccount.Name, subsidiaryAccount.Code));
                                }
                            }

                            // The same pairing applies at level Cost_Center. A cost center fails
                            // when its code is not among the subsidiary's Cost_Center links.
                            if (costCenterAccount is not null && linkedDetailAccounts.Any(x =>
                                    x.Code == costCenterAccount.Code
                                    && x.Level is Domain.Enums.Accounting.DetailAccountLevel.Cost_Center).Not())
                            {
                                context.AddFailure(string.Format(
                                    translate.GetValue(
                                        "سند حسابداری شماره {0}: ردیف {1} امکان ثبت مرکز هزینه {2}({3}) برای معین {4}({5}) وجود ندارد"),
                                    model.Number,
                                    i + 1, costCenterAccount.Name, costCenterAccount.Id, subsidiaryAccount.Name,
                                    subsidiaryAccount.Code));
                            }

                            // An empty cost-center slot fails only when the subsidiary has at
                            // least one Cost_Center-level link.
                            if (costCenterAccount is null)
                            {
                                if (linkedDetailAccounts.Any(x =>
                                        x.Level is Domain.Enums.Accounting.DetailAccountLevel.Cost_Center))
                                {
                                    context.AddFailure(string.Format(
                                        translate.GetValue(
                                            "سند حسابداری شماره {0}: ردیف {1} امکان ثبت حساب مرکز هزینه خالی برای معین {2}({3}) وجود ندارد"),
                                        model.Number,
                                        i + 1, subsidiaryAccount.Name, subsidiaryAccount.Code));
                                }
                            }

                            // A project account must match a linked entry at level Project by
                            // code, just as detail and cost-center accounts do at their own
                            // levels.
                            if (projectAccount is not null && linkedDetailAccounts.Any(x =>
                                    x.Code == projectAccount.Code
                                    && x.Level is Domain.Enums.Accounting.DetailAccountLevel.Project).Not())
                            {
                                context.AddFailure(string.Format(
                                    translate.GetValue(
                                        "سند حسابداری شماره {0}: ردیف {1} امکان ثبت مرکز هزینه {2}({3}) برای معین {4}({5}) وجود ندارد"),
                                    model.Number,
                                    i + 1, projectAccount.Name, projectAccount.Id, subsidiaryAccount.Name,
                                    subsidiaryAccount.Code));
                            }

                            // An empty project slot fails when the subsidiary has any
                            // Project-level link.
                            if (projectAccount is null)
                            {
                                if (linkedDetailAccounts.Any(x =>
                                        x.Level is Domain.Enums.Accounting.DetailAccountLevel.Project))
                                {
                                    context.AddFailure(string.Format(
                                        translate.GetValue(
                                            "سند حسابداری شماره {0}: ردیف {1} امکان ثبت حساب مرکز هزینه خالی برای معین {2}({3}) وجود ندارد"),
                                        model.Number,
                                        i + 1, subsidiaryAccount.Name, subsidiaryAccount.Code));
                                }
                            }

                            // A row without summary text fails. This check, like the amount check
                            // below, runs only inside the Temp or Certain branch.
                            if (article.Summary.IsEmpty())
                            {
                                context.AddFailure(string.Format(
                                    translate.GetValue("سند حسابداری شماره {0}: ردیف {1} شرح آرتیکل وارد نشده است"),
                                    model.Number,
                                    i + 1));
                            }

                            // Exactly one of Debit and Credit must be positive. For example, 100/0
                            // passes, 0/0 and 50/50 fail, and -5/0 fails because both sides are at
                            // most zero.
                            if ((article.Debit.ToDecimal() <= 0 && article.Credit.ToDecimal() <= 0)
                                || (article.Debit.ToDecimal() > 0 && article.Credit.ToDecimal() > 0))
                            {
                                context.AddFailure(string.Format(
                                    translate.GetValue(
                                        "سند حسابداری شماره {0}: ردیف {1} مبلغ بدهکار و بستانکار درست وارد نشده است"),
                                    model.Number,
                                    i + 1));
                            }
                        }
                    }
                });
    }
}

#endregion
