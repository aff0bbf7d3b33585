/*
 * Turns a treasury document's items into accounting voucher lines. Handle pairs each item with its
 * counterpart through Code and LinkCode and decides whether the item is debited or credited. It
 * adds a separate expense line for each positive commission; that line's account comes from a
 * key-value setting read once, before the loop. Line summaries come from GetAccArticleSummary,
 * which joins a translated operation-type name, the counterpart's assignor name and a fallback
 * summary. Lines are numbered in creation order and finally sorted by debit, largest first.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Account.Params;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Document;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Treasury.DocumentAggregate;
using RENNOTIA.Valtelix.Domain.Enums;
using RENNOTIA.Valtelix.Domain.Enums.Treasury;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Document.Queries;

internal sealed partial class CalculateTrsAccArticlesQueryHandler : IRequestHandler<CalculateTrsAccArticlesQuery, BaseCommandResponse<IEnumerable<DocumentItemParamDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;
    private readonly ITokenHelper _tokenHelper;

    public CalculateTrsAccArticlesQueryHandler(IUnitOfWorkContext unitOfWorkContext,
        ITranslate translate,
        ITokenHelper tokenHelper)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
        _tokenHelper = tokenHelper;
    }

    public async Task<BaseCommandResponse<IEnumerable<DocumentItemParamDto>>> Handle(CalculateTrsAccArticlesQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        var baseCurrencyTypeCode = _tokenHelper.LoginInfo.BaseCurrencyCode;

        var accItems = new List<DocumentItemParamDto>();
        var commissionSubsidiaryAccountCode = 0L;

        // The commission account is looked up only when at least one item has a positive
        // commission. If that setting does not convert to a positive code, the whole calculation
        // stops with a translated error.
        if (request.Document.Items.Any(x => x.Commission > 0))
        {
            commissionSubsidiaryAccountCode = await GetCommissionSubsidiaryAccountAsync();

            if (commissionSubsidiaryAccountCode <= 0)
            {
                throw new ApplicationException(_translate.NoCommissionMoain);
            }
        }

        // Numbering starts at 1 and advances for every line added, commission lines included, so
        // an item with a commission takes two consecutive indexes.
        int articleIndex = 1;
        var articleSummary = "";

        var items = request.Document.Items;
        foreach (var item in items)
        {
            // Every item needs a counterpart in the same document. An unlinked item is matched by
            // the item whose LinkCode points at it, and a linked item by the item its LinkCode
            // names; First throws when there is no match.
            var counterpart = ( item.LinkCode == null ? items.First(x => x.LinkCode == item.Code) : items.First(x => x.Code == item.LinkCode));

            var operationType = (TrsOperationType)item.TrsOperationType;
            var detailAccountCode = item.Account.DetailCode;

            articleSummary = await GetAccArticleSummary(item, counterpart, request.Document.Summary);

            var actualAmount = 0m;

            // For these four operation types the unlinked item is the issuer. For every other type
            // the linked item is the issuer. For example, a ChequeOutDone item with no LinkCode is
            // debited, but under ChequeInBackToCash the same item is credited.
            var isReversedSide = operationType == TrsOperationType.CashSummary || operationType == TrsOperationType.ChequeOutDone || operationType == TrsOperationType.ChequeOutExpire || operationType == TrsOperationType.ChequeOutReturn;
            var isIssuerTrs = isReversedSide ? item.LinkCode is null : item.LinkCode is not null;

            // Currency amounts are carried only for foreign-currency items, so base-currency items
            // keep zero in both currency columns.
            if (item.Currency.CurrencyTypeCode != baseCurrencyTypeCode)
            {
                actualAmount = item.CurrencyAmount;
            }

            // The credited side takes its counterpart's commission, not its own, so a fee recorded
            // on one item raises the other item's credit.
            var commission = item.Commission;
            if (!isIssuerTrs)
            {
                commission = counterpart.Commission;
            }


            // Credit example: BaseAmount 1000, counterpart commission 5 and rate 2 give a credit
            // of 1000 + 5 × 2 = 1010. A missing rate counts as 1.
            accItems.Add(new DocumentItemParamDto
            {
                ReferenceTable = request.IssuerSystem == SystemModule.Sale ? "Trs_Rizsanad" : "RizFactor",
                ReferenceKey = $"{item.Code}",
                Account = new AccountParamDto
                {
                    SubsidiaryCode = item.Account.SubsidiaryCode.ToLong(-1),
                    DetailCode = detailAccountCode,
                    ProjectCode = item.Account.ProjectCode,
                    CostCenterCode = item.Account.CostCenterCode
                },
                Debit = !isIssuerTrs ? 0m : item.BaseAmount,
                Credit = !isIssuerTrs ? item.BaseAmount + (commission * (item.Currency.Rate ?? 1)) : 0m,
                TrackingCode = item.Tracking.Code,
                TrackingDate = item.Tracking.Date,
                Summary = $"{articleSummary} {_translate.GetValue("سند خزانه شماره")} {request.Document.Number}",
                CurrencyRate = item.Currency.Rate ?? 1,
                CurrencyTypeCode = item.Currency.CurrencyTypeCode,
                CurrencyDebit = (isIssuerTrs ? actualAmount : decimal.Zero),
                CurrencyCredit = (isIssuerTrs ? decimal.Zero : actualAmount + (item.Currency.CurrencyTypeCode != baseCurrencyTypeCode ? commission : decimal.Zero)),
                Index = articleIndex++
            });

            // Only an item's own positive commission produces an expense line. The line is debited
            // at commission times rate, and for foreign currency the raw commission goes into
            // CurrencyDebit.
            if (item.Commission > 0)
            {
                accItems.Add(new DocumentItemParamDto
                {
                    Account = new AccountParamDto
                    {
                        SubsidiaryCode = commissionSubsidiaryAccountCode
                    },
                    Debit = (item.Commission * (item.Currency.Rate ?? 1)),
                    Credit = 0m,
                    Summary = $"{_translate.ForBankCommision} {_translate.GetValue("سند خزانه شماره")} {request.Document.Number}",
                    CurrencyRate = item.Currency.Rate ?? 1,
                    CurrencyTypeCode = item.Currency.CurrencyTypeCode,
                    CurrencyDebit = (item.Currency.CurrencyTypeCode != baseCurrencyTypeCode ? item.Commission : decimal.Zero),
                    CurrencyCredit = 0m,
                    Index = articleIndex++
                });
            }
        }

        // Index is assigned before sorting, so it keeps creation order while the list puts larger
        // debits first. The sort is stable, so lines with equal debits, such as every zero-debit
        // credit line, stay in creation order.
        accItems = accItems.OrderByDescending(x => x.Debit).ToList();

        return new BaseCommandResponse<IEnumerable<DocumentItemParamDto>>
        {
            Data = accItems
        };
    }

    /// <summary>
    /// Reads the commission account from the key-value store and converts it with ToLong(-1).
    /// Handle rejects any result that is not positive.
    /// </summary>
    private async Task<long> GetCommissionSubsidiaryAccountAsync()
    {
        var val = await _unitOfWorkContext.GetUnitOfWork().KeyValueRepository.GetValueAsync("LinkHesab", "Karmozd_MoeinHazineh");

        return val.ToLong(-1);
    }

    /// <summary>
    /// The voucher line's summary: the operation type's name and the other side's name, then the
    /// line's own summary or, when it has none, the document's summary.
    /// </summary>
    private async Task<string> GetAccArticleSummary(TreasuryDocumentItem item, TreasuryDocumentItem counterpart, string documentSummary)
    {
        // Empty parts are dropped before joining, which avoids stray spaces. For example, an empty
        // type name, assignor A and summary S give "A S".
        var summary = item.Summary.IsNotEmpty() ? item.Summary : documentSummary;
        return string.Join(" ", new[] { GetOperationTypeName((TrsOperationType)item.TrsOperationType), counterpart.AssignorName, summary }
            .Where(x => x.IsNotEmpty()));
    }

    /// <summary>
    /// Unlisted operation types map to an empty string, which GetAccArticleSummary then leaves out.
    /// </summary>
    private string GetOperationTypeName(TrsOperationType trsOperationType)
    {
        return trsOperationType switch
        {
            TrsOperationType.ChequeInFinalizeToBank => _translate.GetValue("واگذار چک به بانک"),
            TrsOperationType.ChequeOutExpire => _translate.GetValue("ابطال چک پرداختی"),
            TrsOperationType.ChequeOutDone => _translate.GetValue("اعلام وصول چک پرداختی"),
            TrsOperationType.ChequeInVerifyToBank => _translate.GetValue("اعلام وصول چک در جریان وصول"),
            TrsOperationType.ChequeInVerifyDirectToBank => _translate.GetValue("وصول مستقیم چک به بانک"),
            TrsOperationType.ChequeInBackToCash => _translate.GetValue("برگشت چک به صندوق"),
            TrsOperationType.ChequeInVerifyDirectToCash => _translate.GetValue("وصول مستقیم چک به صندوق"),
            TrsOperationType.CrossSystemDocument => _translate.GetValue("انتقال چک بین صندوق ها"),
            TrsOperationType.ChequeInExpenseToFinalizePerson => _translate.GetValue("خرج چک به طرف حساب"),
            TrsOperationType.ChequeInChangePerson => _translate.GetValue("استرداد به صاحب چک"),
            TrsOperationType.ChequeOutReturn => _translate.GetValue("استرداد چک پرداختی"),
            _ => ""
        };
    }
}
