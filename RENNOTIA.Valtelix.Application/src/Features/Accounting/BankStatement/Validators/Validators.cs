/*
 * Validates three bank statement commands with FluentValidation: linking statement items to
 * accounting articles, deleting such a link, and saving a batch of statement items. The link and
 * save rules load data through the current unit of work inside async custom rules. Each broken
 * condition adds its own translated failure instead of stopping at the first one. The link rule
 * compares debit and credit totals. The save rule replays the running balance and date order from
 * the last stored item before the edited range, and as a side effect renumbers the incoming items'
 * Index.
 */
using System;
using System.Linq;
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts;
using IHelpers = RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Accounting.BankStatement.Commands;
using RENNOTIA.Valtelix.Application.Features.Accounting.Document.Commands;
using Utils;



namespace RENNOTIA.Valtelix.Application.Features.Accounting.BankStatement.Validators;

public class CreateBankStatementDiscrepancyLinkValidator : AbstractValidator<CreateBankStatementDiscrepancyLinkCommand>
{
    public CreateBankStatementDiscrepancyLinkValidator(IUnitOfWorkContext unitOfWorkContext, IHelpers.ITranslate translate)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        // One rule over the whole command, so every check below runs and can add a failure.
        RuleFor(c => c).CustomAsync(async (c, context, token) =>
        {
            decimal sumArticleDebit = 0;
            decimal sumArticleCredit = 0;
            decimal sumBankDebit = 0;
            decimal sumBankCredit = 0;
            bool hasBankStatementItems = false;
            bool hasDocumentArticles = false;

            if (c.BankStatementItemCodes != null && c.BankStatementItemCodes.Any())
            {
                hasBankStatementItems = true;
                var codes = c.BankStatementItemCodes.Join(",");
                // Only items not yet linked are fetched, filtered by the comma-joined codes.
                var banStatementItems =
                    (await unitOfWork.BankStatementRepository.GetAllItemAsync(hasDiscrepancyLink: false,
                        selectionCriteria: codes)).Result;

                // Fewer rows than codes means some codes are missing or already linked. The sums
                // are still taken from the rows that were found.
                if (banStatementItems.Count() != c.BankStatementItemCodes.Count())
                {
                    context.AddFailure(translate.GetValue("تعدادی از ردیف های صورت حساب بانک وجود ندارد یا قبلا پاس شده اند"));
                }

                sumBankDebit = banStatementItems.Sum(x => x.Debit);
                sumBankCredit = banStatementItems.Sum(x => x.Credit);
            }

            if (c.ArticleCodes != null && c.ArticleCodes.Any())
            {
                hasDocumentArticles = true;
                var articlesLite = await unitOfWork.DocumentRepository.GetArticlesLiteAsync(c.ArticleCodes);
                sumArticleDebit = articlesLite.Sum(x => x.Debit);
                sumArticleCredit = articlesLite.Sum(x => x.Credit);
            }

            // A one-way link takes only one side, either statement items or articles, never both.
            if (!c.IsTwoWay && hasBankStatementItems && hasDocumentArticles)
            {
                context.AddFailure(translate.InsertOnewayRelationshipAtTheSameTimeATableMustBeSelected);
            }

            // In a one-way link the chosen side must balance itself. The unused side keeps sums of
            // 0 and passes; for example, items with debit 500 and credit 500 pass.
            if (!c.IsTwoWay && (sumArticleDebit != sumArticleCredit))
                context.AddFailure(translate.SumOfCreditorAndDebtorAmountOfOfficeNotEqual);

            if (!c.IsTwoWay && (sumBankDebit != sumBankCredit))
                context.AddFailure(translate.SumOfCreditorAndDebtorAmountOfListNotEqual);

            // A selected side whose totals are both 0 balances trivially, so it is rejected
            // separately.
            if (!c.IsTwoWay && hasBankStatementItems && sumBankDebit == 0 && sumBankCredit == 0)
            {
                context.AddFailure(translate.GetValue("مبلغ بدهکار و بستانکار لیست صفر است"));
            }

            if (!c.IsTwoWay && hasDocumentArticles && sumArticleDebit == 0 && sumArticleCredit == 0)
            {
                context.AddFailure(translate.GetValue("مبلغ بدهکار و بستانکار دفتر صفر است"));
            }

            // A two-way link needs both lists.
            if (c.IsTwoWay && !hasBankStatementItems)
            {
                context.AddFailure(translate.GetValue("لیست کد ردیف صورتحساب بانک وارد نشده است"));
                
            }

            if (c.IsTwoWay && !hasDocumentArticles)
            {
                context.AddFailure(translate.GetValue("لیست کد آرتیکل حسابداری وارد نشده است"));
                
            }

            // Two-way totals are crossed between sides: a bank credit of 1,000 must be met by an
            // article debit of 1,000, and likewise bank debit against article credit.
            if (c.IsTwoWay && (sumArticleDebit != sumBankCredit))
                context.AddFailure(translate.SumOfCreditorListAndDebtorOfficeAreNotEqual);

            if (c.IsTwoWay && (sumArticleCredit != sumBankDebit))
                context.AddFailure(translate.SumOfDebtorListAndCreditorOfficeAreNotEqual);
        });
    }
}

public class DeleteBankStatementDiscrepancyLinkValidator : AbstractValidator<DeleteBankStatementDiscrepancyLinkCommand>
{
    public DeleteBankStatementDiscrepancyLinkValidator(IUnitOfWorkContext unitOfWorkContext, IHelpers.ITranslate translate)
    {
        // Only the command object itself goes through NotEmpty; its fields are not inspected here.
        RuleFor(c => c).NotEmpty().WithMessage(translate.GetValue("کد رابطه وارد نشده"));
        
    }
}
public class SaveBankStatementItemsValidator : AbstractValidator<SaveBankStatementItemsCommand>
{
    public SaveBankStatementItemsValidator(IUnitOfWorkContext unitOfWorkContext, IHelpers.ITranslate translate)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();
        // Cascade Stop ends only this chain after the first failing check.
        RuleFor(c => c.BankStatementCode).Cascade(CascadeMode.Stop).NotEmpty().WithMessage(translate.GetValue("کد صورتحساب بانک وارد نشده است"))
            ;

        RuleFor(c => c).Cascade(CascadeMode.Stop).CustomAsync(async (c, context, token) =>
        {
            // The statement header supplies the default start date and the opening balance.
            var bankStatement = await unitOfWork.BankStatementRepository.GetAsync(c.BankStatementCode);

            var bankStatementItems =
                (await unitOfWork.BankStatementRepository.GetAllItemAsync(bankStatementCode: c.BankStatementCode))
                .Result
                .OrderBy(x => x.Index);

            // The edited range starts at StartDateLocal when it is given, otherwise at the
            // statement's start date.
            var fromDateEn = c.StartDateLocal.IsNotEmpty()
                ? c.StartDateLocal.GetSystemDate()
                : bankStatement.StartDate;
            // An existing item linked to a discrepancy and dated on or after the range start
            // blocks the save.
            if (bankStatementItems.Any(x => x.BankDiscrepancyLinkCode.HasValue && x.TrackingDate >= fromDateEn))
            {
                context.AddFailure(translate.GetValue("تعدادی از ردیف های صورتحساب بانک در مغایرت گیری شرکت کرده اند. امکان حذف یا ویرایش آن ها وجود ندارد"));
            }

            // The replay starts from the statement's previous balance and start date. The last
            // stored item before the range overrides them when one exists.
            long lastIndex = 0;
            var balance = bankStatement.PreviousBalance;
            var previousDate = bankStatement.StartDate;
            var lastItems = bankStatementItems.Where(x => x.TrackingDate < fromDateEn)
                .OrderBy(x => x.Index);
            if (lastItems.Any())
            {
                balance = lastItems.Last().Balance;
                previousDate = lastItems.Last().TrackingDate;
                lastIndex = lastItems.Last().Index;
            }

            long currentIndex = 0;
            // Failure messages use each row's incoming Index, because the reassignment happens at
            // the end of the loop.
            foreach (var bankStatementItem in c.Items)
            {
                currentIndex += 1;
                // Debit lowers and credit raises the balance: from 1,000, a row with debit 200
                // must state a Balance of 800.
                balance = balance - bankStatementItem.Debit + bankStatementItem.Credit;
                if (bankStatementItem.TrackingDateLocal.IsEmpty())
                {
                    context.AddFailure(string.Format(translate.Format_Row_DateInvalid, bankStatementItem.Index));
                }

                if (bankStatementItem.Debit == 0 && bankStatementItem.Credit == 0)
                {
                    context.AddFailure(string.Format(translate.Format_Row_AmountOfBothDebtorAndCreditorCannotBeZero,
                        bankStatementItem.Index));
                }

                // The converted date is nullable. A lifted comparison with null is false, so an
                // invalid date reports only the date failure, not an order failure as well.
                var trackingDateEN = bankStatementItem.TrackingDateLocal.GetSystemDate();
                if (trackingDateEN < previousDate)
                {
                    context.AddFailure(
                        string.Format(
                            translate.Format_RowDate_CannotBeSmallerThanPreviousRowOrStartOfConflict,
                            bankStatementItem.Index));
                }

                if (bankStatementItem.Balance != balance)
                {
                    context.AddFailure(string.Format(translate.Format_Row_RemainedIncorrect, bankStatementItem.Index));
                }

                // An unparsable date keeps the previous date, so later rows are compared with the
                // last valid one.
                previousDate = trackingDateEN ?? previousDate;
                // Numbering continues after the last kept item: with lastIndex 7, the third
                // incoming row gets 10.
                bankStatementItem.Index = lastIndex +  currentIndex;
            }
        });
    }
}
