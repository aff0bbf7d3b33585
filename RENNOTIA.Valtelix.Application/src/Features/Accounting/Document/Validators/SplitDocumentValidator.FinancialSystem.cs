/*
 * Checks a request to split selected items out of a document. Items must be chosen, at least two
 * of them, and all must come from one accounting-issued document of one fiscal year that is not
 * certain. The selected items must balance, and at least two items must remain afterwards.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Accounting.Document.Commands;
using RENNOTIA.Valtelix.Domain.Enums;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.Document.Validators;

public class SplitDocumentValidator : AbstractValidator<SplitDocumentCommand>
{
    public SplitDocumentValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();
        //----------
        RuleFor(c => c.DocumentItemCodes).NotEmpty().WithMessage(translate.GetValue("رکوردی برای تجزیه انتخاب نشده است")).DependentRules(() =>
        {
            RuleFor(c => c).Custom((command, context) =>
            {
                if (command.DocumentItemCodes?.Count() == 1)
                    context.AddFailure(translate.GetValue("برای تجزیه سند حداقل باید 2 ردیف انتخاب شده باشد"));
            });
            // The header and grouping failures stop checking, but the later issuer, certain,
            // balance and remaining-count failures accumulate. For example, credits of 500 against
            // debits of 300 and 200 balance to zero. A document with 5 articles and 4 selected
            // leaves 1, which fails.
            RuleFor(c => c).CustomAsync(async (command, context, token) =>
            {
                var headers = await unitOfWork.DocumentRepository.GetHeaderLiteByItemAsync(command.DocumentItemCodes!);
                //-----
                if (headers.Any().Not())
                {
                    context.AddFailure(translate.GetValue("سند متناظر با آرتیکل های انتخاب شده وجود ندارد"));
                    return;
                }
                //-----
                var grouped = headers.GroupBy(x => new { Number = x.Number, FiscalYear = x.FiscalYear });
                // Headers are grouped by number and fiscal year; more than one group means the
                // items come from different documents.
                if (grouped.Count() != 1)
                {
                    context.AddFailure(translate.GetValue("ارتیکل های انتخاب شده باید متعلق به یک سال مالی و یک سند باشند"));
                    return;
                }
                //-----
                if (headers.Any(x => x.IssuerSystem != SystemModule.Financial))
                {
                    context.AddFailure(translate.GetValue("فقط اسناد مربوط به سیستم حسابداری قابلیت تجزیه دارند"));
                }
                //-----
                if (headers.Any(x => x.IsCertained))
                    context.AddFailure(translate.GetValue("سند در وضعیت قطعی قرار دارد امکان تجزیه آن وجود ندارد"));
                //---
                if (headers.Sum(x => x.SumCredit) - headers.Sum(x => x.SumDebit) != decimal.Zero)
                    context.AddFailure(translate.GetValue("آرتیکل های انتخاب شده تراز نیست"));
                //---
                if (await unitOfWork.DocumentRepository.GetArticleCountAsync(number: grouped.First().Key.Number, fiscalYear: grouped.First().Key.FiscalYear) - command.DocumentItemCodes.Count() < 2)
                    context.AddFailure(translate.GetValue("پس از تجزیه سند سند اصلی حداقل باید دارای 2 آرتیکل باشد"));
            });
        });
    }
}
