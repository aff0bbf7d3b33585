/*
 * Validates a request to split selected articles out of an accounting document. Once the item
 * codes are non-empty, the dependent rules require at least two of them. All their headers must
 * belong to one document in one fiscal year, issued by the accounting system and not definitive.
 * Credits and debits must balance, and the original document must keep at least two articles
 * afterwards.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Document;
using RENNOTIA.Valtelix.Application.Features.Accounting.Document.Commands;
using RENNOTIA.Valtelix.Domain.Enums;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.Document.Validators;
public class SplitDocumentValidator : AbstractValidator<SplitDocumentCommand>
{
    public SplitDocumentValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        IUnitOfWork unitOfWork = unitOfWorkContext.GetUnitOfWork();

        RuleFor(c => c.DocumentItemCodes)
            .NotEmpty()
            .WithMessage(translate.GetValue("رکوردی برای تجزیه انتخاب نشده است"))
            .DependentRules(() =>
            {
                RuleFor(c => c)
                .Custom((command, context) =>
                {
                    // Zero codes cannot reach this point, so this catches exactly one selected
                    // row.
                    if (command.DocumentItemCodes?.Count() == 1)
                    {
                        context.AddFailure(translate.GetValue("برای تجزیه سند حداقل باید 2 ردیف انتخاب شده باشد"));
                    }
                });

                RuleFor(c => c)
               .CustomAsync(async (command, context, token) =>
               {
                   IEnumerable<DocumentHeaderLiteDto> headers = await unitOfWork.DocumentRepository.GetHeaderLiteByItemAsync(command.DocumentItemCodes);
                   if (!headers.Any())
                   {
                       context.AddFailure(translate.GetValue("سند متناظر با آرتیکل های انتخاب شده وجود ندارد"));
                       return;
                   }

                   // Groups by (Number, FiscalYear); exactly one group means every selected
                   // article sits in the same document and year.
                   IEnumerable<IGrouping<(long Number, short FiscalYear), DocumentHeaderLiteDto>> grouping = headers.GroupBy(x => (x.Number, x.FiscalYear));
                   if (grouping.Count() != 1)
                   {
                       context.AddFailure(translate.GetValue("ارتیکل های انتخاب شده باید متعلق به یک سال مالی و یک سند باشند"));
                       // The early returns skip the later checks, which assume a single document;
                       // the final check reads its key from grouping.First().
                       return;
                   }

                   if (headers.Any(x => x.IssuerSystem != SystemModule.AccountingInputSystem))
                   {
                       context.AddFailure(translate.GetValue("فقط اسناد مربوط به سیستم حسابداری قابلیت تجزیه دارند"));
                   }

                   // The issuer, definitive-state and balance checks do not return early, so
                   // several failures can be added together.
                   if (headers.Any(x => x.IsCertained))
                   {
                       context.AddFailure(translate.GetValue("سند در وضعیت قطعی قرار دارد امکان تجزیه آن وجود ندارد"));
                   }

                   // Credit and debit totals over the returned headers must be equal; a difference
                   // of zero passes.
                   if (headers.Sum(x => x.SumCredit) - headers.Sum(x => x.SumDebit) != 0)
                   {
                       context.AddFailure(translate.GetValue("آرتیکل های انتخاب شده تراز نیست"));
                   }

                   // The remaining count is the document's articles minus the selected codes. With
                   // 5 articles, selecting 3 leaves 2 and passes, while selecting 4 leaves 1 and
                   // fails.
                   if (await unitOfWork.DocumentRepository.GetArticleCountAsync(number: grouping.First().Key.Number, fiscalYear: grouping.First().Key.FiscalYear) - command.DocumentItemCodes.Count() < 2)
                   {
                       context.AddFailure(translate.GetValue("پس از تجزیه سند سند اصلی حداقل باید دارای 2 آرتیکل باشد"));
                   }
               });
            });
    }
}
