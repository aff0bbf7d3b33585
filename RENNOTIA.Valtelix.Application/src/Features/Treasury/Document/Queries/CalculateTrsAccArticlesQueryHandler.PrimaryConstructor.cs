/*
 * Builds the accounting article rows for a treasury document. For each item it finds the paired
 * item it is linked with. It uses the operation type and the link to choose the debit or credit
 * side, and adds one row. A second row is added when the item carries a commission. The commission
 * account is read once, only when some item has a commission, and the rows are returned ordered by
 * debit, largest first.
 */
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Account.Params;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Document;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Treasury.DocumentAggregate;
using RENNOTIA.Valtelix.Domain.Enums;
using RENNOTIA.Valtelix.Domain.Enums.Treasury;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using Utils;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Document.Queries;

internal sealed partial class CalculateTrsAccArticlesQueryHandler(IUnitOfWorkContext unitOfWorkContext , ITranslate translate , ITokenHelper tokenHelper)
    : IRequestHandler<CalculateTrsAccArticlesQuery, BaseCommandResponse<IEnumerable<DocumentItemParamDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;
    private readonly ITranslate _translate = translate;
    private readonly ITokenHelper _tokenHelper = tokenHelper;

    /// <summary>
    /// Every item needs a partner in the same document: one whose LinkCode equals its Code, or
    /// whose Code equals its LinkCode. Otherwise First throws InvalidOperationException and no rows
    /// are returned.
    /// </summary>
    public async Task<BaseCommandResponse<IEnumerable<DocumentItemParamDto>>> Handle(CalculateTrsAccArticlesQuery request , CancellationToken cancellationToken)
    {
        _unitOfWorkContext.GetUnitOfWork();

        long baseCurrencyTypeCode = _tokenHelper.LoginInfo.BaseCurrencyCode;

        List<DocumentItemParamDto> accItems = new List<DocumentItemParamDto>();

        long commissionSubsidiaryAccountCode = 0;
        // A code of zero or less stops the whole calculation with a translated
        // ApplicationException. This includes the -1 returned for a missing or non-numeric
        // setting. With no commission anywhere the lookup is skipped and the code stays 0.
        if (request.Document.Items.Any(x => x.Commission > 0))
        {
            commissionSubsidiaryAccountCode = await GetCommissionSubsidiaryAccountAsync();
            if (commissionSubsidiaryAccountCode <= 0) throw new System.ApplicationException(_translate.NoCommissionMoain);
        }

        // Item rows and commission rows share one counter, so an item with a commission takes two
        // numbers, such as 1 and 2, and the next item starts at 3.
        int i = 1;
        string accArticleSummary = "";
        foreach (var item in request.Document.Items)
        {
            var item2 = item.LinkCode == null ? request.Document.Items.First(x => x.LinkCode == item.Code) : request.Document.Items.First(x => x.Code == item.LinkCode);
            var operationType = (TrsOperationType)item.TrsOperationType;
            var detailAccountCode = item.Account.DetailCode;

            accArticleSummary = await GetAccArticleSummary(item, item2, request.Document.Summary);

            decimal currencyAmount = 0;
            // For the four listed types, an item without LinkCode gets isCreditor; for every other
            // type, the linked item gets it. When isCreditor is true the row gets a debit of
            // BaseAmount, otherwise a credit.
            bool isCreditor = operationType is TrsOperationType.SendAccesorToCorresptondent or TrsOperationType.ElamVoslPardakhtCheck or TrsOperationType.WalletChequeCollectionCancel or TrsOperationType.WalletChequepardakhtiRefund
                                  ? item.LinkCode == null
                                  : item.LinkCode != null;
            if (item.Currency.Code != baseCurrencyTypeCode) currencyAmount = item.CurrencyAmount;
            decimal commission = item.Commission;
            // On the credit side the commission is read from the paired item, so the partner's
            // commission is added to this row's credit.
            if (!isCreditor) commission = item2.Commission;

            // With BaseAmount 1000, commission 5 and rate 10, Credit is 1000 + 5 × 10 = 1050. For
            // a foreign currency with CurrencyAmount 100, CurrencyCredit is 105. In the base
            // currency both currency columns stay 0.
            accItems.Add(new DocumentItemParamDto
            {
                ReferenceTable = request.IssuerSystem == SystemModule.Sale ? "Trs_Rizsanad" : "RizFactor",
                ReferenceKey = item.Code.ToString(),
                Account = new()
                {
                    SubsidiaryCode = item.Account.SubsidiaryCode.ToLong(defaultValue: -1),
                    DetailCode = detailAccountCode,
                    ProjectCode = item.Account.ProjectCode,
                    CostCenterCode = item.Account.CostCenterCode,
                },
                Debit = isCreditor ? item.BaseAmount : 0,
                Credit = isCreditor ? 0 : item.BaseAmount + (commission * item.Currency.Rate),
                TrackingCode = item.Tracking.Code,
                TrackingDate = item.Tracking.Date,
                Summary = $"{accArticleSummary} {_translate.GetValue("سند خزانه شماره")} {request.Document.Number}",
                CurrencyRate = item.Currency.Rate,
                CurrencyTypeCode = item.Currency.Code,
                CurrencyDebit = isCreditor ? currencyAmount : 0,
                CurrencyCredit = isCreditor ? 0 : currencyAmount + (item.Currency.Code != baseCurrencyTypeCode ? commission : 0),
                Index = i++,
            });

            // The commission row uses this item's own commission and rate to debit the configured
            // account: a commission of 5 at rate 10 debits 50. It sets no reference, detail
            // account or tracking values.
            if (item.Commission > 0)
            {
                accItems.Add(new DocumentItemParamDto
                {
                    Account = new()
                    {
                        SubsidiaryCode = commissionSubsidiaryAccountCode,
                    },
                    Debit = item.Commission * item.Currency.Rate,
                    Credit = 0,
                    Summary = $"{_translate.ForBankCommision} {_translate.GetValue("سند خزانه شماره")} {request.Document.Number}",
                    CurrencyRate = item.Currency.Rate,
                    CurrencyTypeCode = item.Currency.Code,
                    CurrencyDebit = item.Currency.Code != baseCurrencyTypeCode ? item.Commission : 0,
                    CurrencyCredit = 0,
                    Index = i++,
                });
            }
        }

        // The LINQ sort is stable, so rows with equal debits keep their creation order. After
        // sorting, Index no longer matches the list position.
        accItems = accItems.OrderByDescending(x => x.Debit).ToList();
        return new BaseCommandResponse<IEnumerable<DocumentItemParamDto>> { Data = accItems };
    }

    /// <summary>
    /// Reads the value stored under the group "LinkHesab" and key "Karmozd_MoeinHazineh", with an
    /// empty default. It converts the value to long, giving -1 when it does not convert.
    /// </summary>
    private async Task<long> GetCommissionSubsidiaryAccountAsync()
    {
        var subsidiaryCode = await _unitOfWorkContext.GetUnitOfWork().KeyValueRepository.GetValueAsync("LinkHesab", "Karmozd_MoeinHazineh", "");
        return subsidiaryCode.ToLong(defaultValue: -1);
    }

    /// <summary>
    /// Maps an operation type to its translated label; any type not listed maps to an empty string.
    /// </summary>
    private string GetOperationTypeName(TrsOperationType trsOperationType)
    {
        return trsOperationType switch
        {
            TrsOperationType.ChequeDeposit => _translate.GetValue("واگذار چک به بانک"),
            TrsOperationType.WalletChequeCollectionCancel => _translate.GetValue("ابطال چک پرداختی"),
            TrsOperationType.ElamVoslPardakhtCheck => _translate.GetValue("اعلام وصول چک پرداختی"),
            TrsOperationType.ChequeInArzentCollectionNotification => _translate.GetValue("اعلام وصول چک در جریان وصول"),
            TrsOperationType.ChequeDepositDirectBank => _translate.GetValue("وصول مستقیم چک به بانک"),
            TrsOperationType.CheckPassChange => _translate.GetValue("برگشت چک به صندوق"),
            TrsOperationType.ChequeDepositDirectWallet => _translate.GetValue("وصول مستقیم چک به صندوق"),
            TrsOperationType.ChequeTransferBetweenRegions => _translate.GetValue("انتقال چک بین صندوق ها"),
            TrsOperationType.Pardakht => _translate.GetValue("خرج چک به طرف حساب"),
            TrsOperationType.Refund => _translate.GetValue("استرداد به صاحب چک"),
            TrsOperationType.WalletChequepardakhtiRefund => _translate.GetValue("استرداد چک پرداختی"),
            _ => "",
        };
    }
}
