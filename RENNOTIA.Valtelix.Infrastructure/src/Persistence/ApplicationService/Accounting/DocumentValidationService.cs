/*
 * Checks an accounting document against account rules and returns translated error messages
 * instead of throwing. Each method sends a MediatR query keyed by the document's number, date and
 * fiscal year, then tests each returned row. An empty list means nothing was found, and that
 * includes the case where the query's Data is null.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IApplicationService.Accounting;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Enums;
using RENNOTIA.Valtelix.Domain.Entities.Accounting;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.SubsidiaryAccount;
using RENNOTIA.Valtelix.Application.Features.Accounting.SubsidiaryAccount.Queries;
using RENNOTIA.Valtelix.Application.Features.Accounting.DetailAccount.Queries;
using RENNOTIA.Valtelix.Application.Utils;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.ApplicationService.Accounting;

public class DocumentValidationService : IDocumentValidation
{
    private IMediator _mediator;
    private ITranslate _translate;
    private ITokenHelper _tokenHelper;
    public DocumentValidationService(
        IMediator mediator,
        ITranslate translate,
        ITokenHelper tokenHelper)
    {
        _mediator = mediator;
        _translate = translate;
        _tokenHelper = tokenHelper;
    }

    /// <summary>
    /// Returns one message per subsidiary-account row whose balance has the sign its nature
    /// forbids. For example, a debit-nature row with Balance -100 adds a message formatted with
    /// that row's DocumentItemIndex and Name. A credit-nature row with Balance 0 adds nothing.
    /// </summary>
    public async Task<IEnumerable<string>> GetBalanceTypeOfSubsidiariesErrorsAsync(long documentNumber, DateTime documentDate, short fiscalYear)
    {
        var errorList = new List<string>();
        var subsidiaryAccBalanceList =
            (await _mediator.Send(new GetSubsidiaryAccountBalanceQuery()
            {
                DocumentNumber = documentNumber,
                DocumentDate = documentDate,
                FiscalYear = fiscalYear
            })).Data;

        // A null result from the query is reported the same way as a document with no violations.
        if (subsidiaryAccBalanceList == null) return errorList;

        foreach (var subsidiaryAccBalance in subsidiaryAccBalanceList)
        {
            // Debit-nature accounts must not end up with a negative balance after this document,
            // and credit-nature accounts must not end up positive. Others are never checked.
            if (subsidiaryAccBalance.AccountBalanceType == (byte)AccountNature.Debit && subsidiaryAccBalance.Balance < 0)
            {
                errorList.Add(string.Format(_translate.GetValue("ردیف {0} حساب معین {1} در وضعیت بدهکار طی دوره میباشد با ثبت سند مانده حساب بستانکار میشود امکان ثبت سند وجود ندارد"), subsidiaryAccBalance.DocumentItemIndex, subsidiaryAccBalance.Name));

            }
            else if (subsidiaryAccBalance.AccountBalanceType == (byte)AccountNature.Credit && subsidiaryAccBalance.Balance > 0)
            {
                errorList.Add(string.Format(_translate.GetValue("ردیف {0} حساب معین {1} در وضعیت بستانکار طی دوره میباشد با ثبت سند مانده حساب بدهکار میشود امکان ثبت سند وجود ندارد"), subsidiaryAccBalance.DocumentItemIndex, subsidiaryAccBalance.Name));
            }
        }

        return errorList;
    }

    /// <summary>
    /// Totals the document's own debit and credit on the items that carry each detail account code
    /// the query returns. A message is added only when that debit exceeds that credit. For example,
    /// items debiting 500 and crediting 200 on one code produce a message, while 200 against 500
    /// produce none. The query's Balance is only printed and never compared.
    /// </summary>
    public async Task<IEnumerable<string>> GetDetailAccountMaxCreditErrorsAsync(Document entity)
    {
        var errorList = new List<string>();
        var detailAccountCreditList =
            (await _mediator.Send(new GetDetailAccountMaxCreditQuery()
            {
                DocumentNumber = entity.Number,
                DocumentDate = entity.Date,
                FiscalYear = entity.FiscalYear
            })).Data;

        if (detailAccountCreditList == null) return errorList;

        // The number of decimal places used to format the balance and both ceilings in the
        // message.
        int decimalCount = _tokenHelper.LoginInfo.BaseCurrencyDecimalCount;

        foreach (var item in detailAccountCreditList)
        {
            // Items are matched on Code, while the message shows the account's Id.
            var selectedDocumentItems = entity.Items.Where(x => x.DetailAccountCode == item.Code);
            var detailAccountDebit = selectedDocumentItems.Sum(x => x.Debit);
            var detailAccountCredit = selectedDocumentItems.Sum(x => x.Credit);

            // Each ceiling is added to the message only when its ToDecimal(-1) value is above
            // zero, so a message can carry neither, one, or both ceilings.
            if (detailAccountDebit > detailAccountCredit)
                errorList.Add(string.Format(_translate.GetValue("تفصیل شماره {0} به نام {1} با ثبت این سند مانده بیشتر از سقف بدهی حساب میشود. مانده با احتساب این سند {2}")
                    , item.Id, item.Name, item.Balance.ToNumber(decimalCount))
                    + (item.MaxDebit.ToDecimal(-1) > 0 ? " " + _translate.DebtCreditCeiling + ": " + item.MaxDebit.ToNumber(decimalCount) : "")
                    + (item.MaxCredit.ToDecimal(-1) > 0 ? " " + _translate.CreditCreditCeiling + ": " + item.MaxCredit.ToNumber(decimalCount) : "")
                    );
        }

        return errorList;
    }
}
