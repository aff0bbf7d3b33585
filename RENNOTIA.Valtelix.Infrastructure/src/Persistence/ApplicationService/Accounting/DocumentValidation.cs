/*
 * Builds translated error messages for an accounting document from account data fetched through
 * MediatR queries. One check compares each subsidiary account's balance against its nature. The
 * other compares this document's debit and credit totals per detail account. Each check returns
 * its own list, which is empty when the query gives no data, and the two do not depend on each
 * other.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IApplicationService.Accounting;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Enums;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.DetailAccount;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.SubsidiaryAccount;
using RENNOTIA.Valtelix.Application.Features.Accounting.DetailAccount.Queries;
using RENNOTIA.Valtelix.Application.Features.Accounting.SubsidiaryAccount.Queries;
using Utils;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.ApplicationService.Accounting;

public  class DocumentValidation : IDocumentValidation
{
   #region  constructor

   private readonly IMediator _mediator;
   private readonly ITranslate _translate;
   private readonly ITokenHelper _tokenHelper;

   public DocumentValidation(
      IMediator mediator,
      ITranslate translate,
      ITokenHelper tokenHelper)
   {
      _mediator = mediator;
      _translate = translate;
      _tokenHelper = tokenHelper;
   }
   #endregion

   #region  GetBalanceTypeOfSubsidiariesErrors

   public async Task<IEnumerable<string>> GetBalanceTypeOfSubsidiariesErrorsAsync(
      long documentNumber,
      DateTime documentDate,
      short fiscalYear)
   {
      List<string> errorList = new();

      // The query answers with a response whose Data holds one entry per document row and
      // subsidiary account. When Data is null there is nothing to check.
      IEnumerable<SubsiadiaryAccountBalanceDto> itemsInDb =
      (await _mediator.Send(new GetSubsidiaryAccountBalanceQuery
      {
         DocumentNumber = documentNumber,
         DocumentDate = documentDate,
         FiscalYear = fiscalYear
      })).Data;

      if (itemsInDb is null)
      {
         return errorList;
      }

      foreach (SubsiadiaryAccountBalanceDto item in itemsInDb)
      {
         // A debit-nature subsidiary with a negative balance gives one message; a credit-nature
         // one with a positive balance gives the other. Any other nature is never checked.
         if (item.AccountBalanceType == (byte)AccountNature.Debit && item.Balance < 0)
         {
            // The format fills {0} with the row index and {1} with the account name. A
            // debit-nature entry adds at most one message per row.
            errorList.Add($"{string.Format(_translate.GetValue("ردیف {0} حساب معین {1} در وضعیت بدهکار طی دوره میباشد با ثبت سند مانده حساب بستانکار میشود امکان ثبت سند وجود ندارد"), item.DocumentItemIndex, item.Name)}");
         }
         if (item.AccountBalanceType == (byte)AccountNature.Credit && item.Balance > 0)
         {
            errorList.Add($"{string.Format(_translate.GetValue("ردیف {0} حساب معین {1} در وضعیت بستانکار طی دوره میباشد با ثبت سند مانده حساب بدهکار میشود امکان ثبت سند وجود ندارد"), item.DocumentItemIndex, item.Name)}");
         }
      }

      return errorList;
   }

   #endregion

   #region  GetDetailAccountMaxCreditErrors

   public async Task<IEnumerable<string>> GetDetailAccountMaxCreditErrorsAsync(Domain.Entities.Accounting.Document entity)
   {
      List<string> errorList = new();

      // This query returns the detail accounts whose credit limits concern this document, with Id,
      // Name, Balance and the two ceilings used in the message.
      IEnumerable<DetailAccountCreditDto> itemsInDb =
      (await _mediator.Send(new GetDetailAccountMaxCreditQuery
      {
         DocumentNumber = entity.Number,
         DocumentDate = entity.Date,
         FiscalYear = entity.FiscalYear
      })).Data;
      
      if (itemsInDb is null)
      {
         return errorList;
      }
      
      // This decimal count is used to format every amount shown in the messages.
      int baseCurrencyDecimalCount = _tokenHelper.LoginInfo.BaseCurrencyDecimalCount;
      
      foreach (DetailAccountCreditDto item in itemsInDb)
      {
         // For each account from the query, the debit and credit of this document's rows on that
         // account are summed. A message is added only when debit exceeds credit: for example, 500
         // against 200 adds one, while 200 against 200 adds none. An account with no rows here
         // sums to 0 and 0 and is skipped.
         IEnumerable<Domain.Entities.Accounting.DocumentItem> currentItems = entity.Items.Where(x => x.DetailAccountCode == item.Code);
          decimal currentTotalDebit = currentItems.Sum(x => x.Debit);
          decimal currentTotalCredit = currentItems.Sum(x => x.Credit);

         if (currentTotalDebit > currentTotalCredit)
         {
            // A ceiling is appended only when its ToDecimal(-1) value is above zero, so a zero
            // ceiling adds no text.
            errorList.Add($"{string.Format(_translate.GetValue("تفصیل شماره {0} به نام {1} با ثبت این سند مانده بیشتر از سقف بدهی حساب میشود. مانده با احتساب این سند {2}"), item.Id, item.Name, item.Balance.ToNumber(baseCurrencyDecimalCount))}{(item.MaxDebit.ToDecimal(-1) > 0 ? " "+ _translate.DebtCreditCeiling + ": "+ item.MaxDebit.ToNumber(baseCurrencyDecimalCount) : "")}{(item.MaxCredit.ToDecimal(-1) > 0 ? " "+ _translate.CreditCreditCeiling + ": "+item.MaxCredit.ToNumber(baseCurrencyDecimalCount) : "")}");
         }
      }

      return errorList;
   }

   #endregion
}
