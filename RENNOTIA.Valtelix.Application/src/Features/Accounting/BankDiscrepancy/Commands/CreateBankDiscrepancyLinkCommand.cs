/*
 * Links bank statement items and accounting articles as a bank discrepancy, in one of two modes
 * chosen by IsTwoWay. The validator loads the requested rows and checks their debit and credit
 * totals. The handler reloads the same rows, takes the latest date across both sets and inserts
 * one link per row. Bank item links are written first, then article links. Each link carries the
 * Code of the link inserted just before it, so one request forms a single chain. Both classes get
 * their repositories from the unit of work that the context supplies.
 */
using FluentValidation;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Accounting;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.BankDiscrepancy.Commands
{
    /// <summary>
    /// Either code list may be null or empty, and IsTwoWay decides which combination of the two
    /// lists the validator accepts.
    /// </summary>
    public class CreateBankDiscrepancyLinkCommand : IRequest<BaseCommandResponse<bool>>
    {
        public IEnumerable<long>? ArticleCodes { get; set; }
        public IEnumerable<long>? BankStatementItemCodes { get; set; }
        public bool IsTwoWay { get; set; } = false;


    }
    sealed class CreateBankDiscrepancyLinkCommandHandler : IRequestHandler<CreateBankDiscrepancyLinkCommand, BaseCommandResponse<bool>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly ITranslate _translate;

        public CreateBankDiscrepancyLinkCommandHandler(IUnitOfWorkContext unitOfWorkContext
              , ITranslate translate)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _translate = translate;

        }



        public async Task<BaseCommandResponse<bool>> Handle(CreateBankDiscrepancyLinkCommand request, CancellationToken cancellationToken)
        {

            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();


            // Both dates stay at DateTime.MinValue when their list is empty, so the comparison
            // below picks the other side's date. For example, with only articles given, maxDate
            // becomes the latest article DocumentDate.
            var bankMaxDate = DateTime.MinValue;
            var articleMaxDate = DateTime.MinValue;

            var BankStatementItems = new List<DTOs.Accounting.BankStatement.BankStatementItemDto>();
            var DocumentArticles = new List<DTOs.Accounting.Article.ArticleLiteDto>();
            if ((request.BankStatementItemCodes != null) && (request.BankStatementItemCodes.Any()))
            {
                // The bank repository takes the codes as one string joined with commas rather than
                // as a list.
                var bankStatementItemCodeJoin = request.BankStatementItemCodes.Join(",");
                var result = await unitOfWork.BankStatementRepository.GetAllItemAsync(null,null,null,false,bankStatementItemCodeJoin);

                BankStatementItems = result.Result.ToList();

                bankMaxDate = BankStatementItems.Max(x => x.TrackingDate);
            }

            if ((request.ArticleCodes != null) && (request.ArticleCodes.Any()))
            {
                var items = (await unitOfWork.DocumentRepository.GetArticlesLiteAsync(request.ArticleCodes));

                DocumentArticles = items.ToList();


                articleMaxDate = DocumentArticles.Max(x => x.DocumentDate);
            }

            // Every link in the request shares this single date, whether it comes from a bank item
            // or an article.
            var maxDate = bankMaxDate > articleMaxDate ? bankMaxDate : articleMaxDate;


            // Each inserted link records the Code of the link inserted before it, and the first
            // link of the request gets 0.
            long? prevCode = 0;


            DocumentBankStatementLink entity;
            foreach (var bankStatementItem in BankStatementItems)
            {
                // Bank item links pass false as the last argument, and article links pass true.
                entity = new DocumentBankStatementLink(
            bankStatementItem.Code,
            maxDate,
            prevCode,
            false);

                await unitOfWork.BankStatementRepository.InsertDiscrepancyLinkAsync(entity);
                // Read after the insert, so the next link in the chain points at this one,
                // including the first article link after the last bank item.
                prevCode = entity.Code;
            }
            foreach (var article in DocumentArticles)
            {

                entity = new DocumentBankStatementLink(
             article.Code,
             maxDate,
             prevCode,
             true);

                await unitOfWork.DocumentRepository.InsertBankDiscrepancyLinkAsync(entity);
                prevCode = entity.Code;
            }

            return new() { Message = _translate.InsertBankConflicRelationtWasSuccessful, Data = true };


        }






    }

    /// <summary>
    /// All checks run inside one custom rule and add failures without returning early, so a single
    /// request can collect several messages at once.
    /// </summary>
    public sealed class CreateBankDiscrepancyLinkCommandValidator : AbstractValidator<CreateBankDiscrepancyLinkCommand>
    {

        public CreateBankDiscrepancyLinkCommandValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {


            // The unit of work is fetched once, when the validator is built, and every later
            // validation reuses it.
            var unitOfWork = unitOfWorkContext.GetUnitOfWork();
            RuleFor(c => c).
               CustomAsync(async (c, context, token) =>
               {
                   // A side whose code list is null or empty keeps zero totals, and the balance
                   // checks below treat those totals as equal.
                   decimal sumArticleDebit = 0;
                   decimal sumArticleCredit = 0;
                   decimal sumBankDebit = 0;
                   decimal sumBankCredit = 0;
                   var hasBankStatementItems = false;
                   var hasDocumentArticles = false;
                   if ((c.BankStatementItemCodes != null) && (c.BankStatementItemCodes.Any()))
                   {
                       hasBankStatementItems = true;
                       var bankStatementItemCodeJoin = c.BankStatementItemCodes.Join(",");
                       var BankStatementItems = (await unitOfWork.BankStatementRepository.GetAllItemAsync(null, null, null, false, bankStatementItemCodeJoin)).Result;

                       // If fewer rows come back than codes were sent, some codes matched no
                       // returned row. The sums are still computed over the rows that were found.
                       if (BankStatementItems.Count() != c.BankStatementItemCodes.Count())
                       {
                           context.AddFailure(translate.GetValue("تعدادی از ردیف های صورت حساب بانک وجود ندارد یا قبلا پاس شده اند"));

                       }
                       sumBankDebit = BankStatementItems.Sum(x => x.Debit);
                       sumBankCredit = BankStatementItems.Sum(x => x.Credit);
                   }
                   if ((c.ArticleCodes != null) && (c.ArticleCodes.Any()))
                   {
                       hasDocumentArticles = true;
                       var DocumentArticles = await unitOfWork.DocumentRepository.GetArticlesLiteAsync(c.ArticleCodes);


                       sumArticleDebit = DocumentArticles.Sum(x => x.Debit);
                       sumArticleCredit = DocumentArticles.Sum(x => x.Credit);

                   }

                   // One-way mode allows only one side to be supplied. When both lists are empty,
                   // none of the one-way rules fire.
                   if ((c.IsTwoWay.Not()) && hasBankStatementItems && hasDocumentArticles)
                   {
                       context.AddFailure(translate.InsertOnewayRelationshipAtTheSameTimeATableMustBeSelected);

                   }

                   // In one-way mode each side must balance on its own. Bank items with debit 500
                   // and credit 500 pass, while debit 500 and credit 400 fail.
                   if ((c.IsTwoWay.Not()) && (sumArticleDebit != sumArticleCredit))
                   {

                       context.AddFailure(translate.SumOfCreditorAndDebtorAmountOfOfficeNotEqual);


                   }

                   if ((c.IsTwoWay.Not()) && (sumBankDebit != sumBankCredit))
                   {

                       context.AddFailure(translate.SumOfCreditorAndDebtorAmountOfListNotEqual);


                   }

                   // A supplied side is rejected if it balances only because both of its totals
                   // are zero.
                   if ((c.IsTwoWay.Not()) && hasBankStatementItems && (sumBankDebit == Decimal.Zero) && (sumBankCredit == Decimal.Zero))
                   {

                       context.AddFailure(translate.GetValue("مبلغ بدهکار و بستانکار لیست صفر است"));


                   }
                   if ((c.IsTwoWay.Not()) && hasDocumentArticles && (sumArticleDebit == Decimal.Zero) && (sumArticleCredit == Decimal.Zero))
                   {

                       context.AddFailure(translate.GetValue("مبلغ بدهکار و بستانکار دفتر صفر است"));


                   }

                   // Two-way mode requires both sides and matches them crosswise: article debits
                   // must equal bank credits, and article credits must equal bank debits. For
                   // example, articles with debit 300 and credit 200 pass against bank items with
                   // debit 200 and credit 300.
                   if (c.IsTwoWay && (hasBankStatementItems.Not()))
                   {

                       context.AddFailure(translate.GetValue("لیست کد ردیف صورتحساب بانک وارد نشده است"));

                   }
                   if (c.IsTwoWay && (hasDocumentArticles.Not()))
                   {

                       context.AddFailure(translate.GetValue("لیست کد آرتیکل حسابداری وارد نشده است"));

                   }
                   if (c.IsTwoWay && (sumArticleDebit != sumBankCredit))
                   {

                       context.AddFailure(translate.SumOfCreditorListAndDebtorOfficeAreNotEqual);


                   }
                   if (c.IsTwoWay && (sumArticleCredit != sumBankDebit))
                   {

                       context.AddFailure(translate.SumOfDebtorListAndCreditorOfficeAreNotEqual);


                   }

               });




        }
    }
}
