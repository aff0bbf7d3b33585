/*
 * Loads a stored payment treasury document by serial and reshapes it into a PaymentDto. Its items
 * come in linked pairs: each item with no LinkCode heads a row, and the item whose LinkCode equals
 * that head's Code supplies the other side. For each head, the handler decides which sections to
 * fill (cost, cheque, cash or bank) from fields of the pair. It then puts the rows under the
 * document's header data. A missing document yields a response whose Data is null.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Payment;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Enums.Treasury;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Payment.Queries;

public class GetPaymentQuery : IRequest<BaseCommandResponse<PaymentDto>>
{
    /// <summary>
    /// Serial of the treasury document to load; it is passed unchanged to the repository lookup.
    /// </summary>
    public long Serial { get; set; }
}

internal sealed class GetPaymentQueryHandler : IRequestHandler<GetPaymentQuery, BaseCommandResponse<PaymentDto>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    public GetPaymentQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<PaymentDto>> Handle(GetPaymentQuery request, CancellationToken cancellationToken)
    {
        // The repository is given TrsOperationType.Payment along with the serial, and the returned
        // document's item list drives all the mapping below.
        var result = await _unitOfWorkContext.GetUnitOfWork().TreasuryDocumentRepository.GetAsync(request.Serial, operationType: TrsOperationType.Payment);
        // A missing document is answered with null Data rather than an exception, so callers must
        // check Data themselves.
        if (result == null)
        {
            return new BaseCommandResponse<PaymentDto>
            {
                Data = null
            };
        }

        // Only unlinked items become rows, and linked items are used only as partners. Example:
        // items A (Code 1, no link) and B (LinkCode 1) yield one row built from A and B.
        var items = result.Items.Where(x => x.LinkCode == null);

        List<PaymentItemDto> paymentItems = new List<PaymentItemDto>();
        foreach (var item in items)
        {
            PaymentItemCostDto paymentItemCost = null;
            PaymentItemChequeDto paymentItemCheque = null;
            PaymentItemCashDto paymentItemCash = null;
            PaymentItemBankDto paymentItemBank = null;

            // First throws if no item links to the head, so every head needs at least one partner;
            // if several link to it, the first one found is used.
            var toItem = result.Items.First(x => x.LinkCode == item.Code);

            // A cost section appears whenever the head has a cost/income type: the head gives the
            // To accounts, the partner gives the From accounts including a From subsidiary
            // account, and the head gives Commission.
            if (item.CostIncomeTypeCode != null)
            {
                paymentItemCost = new PaymentItemCostDto
                {
                    CostTypeCode = item.CostIncomeTypeCode.Value,
                    CostTypeName = item.CostIncomeTypeName,
                    ToDetailAccountCode = item.DetailAccountCode,
                    ToDetailAccountName = item.DetailAccountName,
                    ToCostCenterAccountCode = item.CostCenterAccountCode,
                    ToCostCenterAccountName = item.CostCenterAccountName,
                    ToProjectAccountCode = item.ProjectAccountCode,
                    ToProjectAccountName = item.ProjectAccountName,

                    FromDetailAccountCode = toItem.DetailAccountCode,
                    FromDetailAccountName = toItem.DetailAccountName,
                    FromCostCenterAccountCode = toItem.CostCenterAccountCode,
                    FromCostCenterAccountName = toItem.CostCenterAccountName,
                    FromProjectAccountCode = toItem.ProjectAccountCode,
                    FromProjectAccountName = toItem.ProjectAccountName,
                    FromSubsidiaryAccountCode = toItem.SubsidiaryAccountCode,
                    FromSubsidiaryAccountName = toItem.SubsidiaryAccountName,

                    Commission = item.Commission
                };
            }

            // Cheque details come from the partner, while the correspondent and To accounts come
            // from the head. A partner with a cheque code must also have a ChequeType, since it is
            // read through Value. A missing correspondent or cheque book code becomes 0.
            if (toItem.ChequeCode is not null)
            {
                paymentItemCheque = new PaymentItemChequeDto
                {
                    ToCorrespondentCode = item.CorrespondentCode ?? 0,
                    ToCorrespondentName = item.CorrespondentName,
                    ToSubsidiaryAccountCode = item.SubsidiaryAccountCode,
                    ToSubsidiaryAccountName = item.SubsidiaryAccountName,
                    ToCostCenterAccountCode = item.CostCenterAccountCode,
                    ToCostCenterAccountName = item.CostCenterAccountName,
                    ToProjectAccountCode = item.ProjectAccountCode,
                    ToProjectAccountName = item.ProjectAccountName,
                    Date = toItem.ChequeDate,
                    DateLocal = toItem.ChequeDate.HasValue ? toItem.ChequeDate.Value.GetSystemDate() : null,
                    Number = toItem.ChequeNumber,
                    SayadId = toItem.ChequeSayadId,
                    Type = (Enums.Treasury.ChequeType)toItem.ChequeType!.Value,

                    FromChequeBookCode = toItem.ChequeBookCode ?? 0,
                };
            }

            // Cash is filled only when the partner names a cash desk and has no cheque, so a
            // cheque on the partner takes precedence over cash.
            if (toItem.CashDeskCode is not null)
            {
                if (toItem.ChequeCode == null)
                {
                    paymentItemCash = new PaymentItemCashDto
                    {
                        ToCorrespondentCode = item.CorrespondentCode ?? 0,
                        ToCorrespondentName = item.CorrespondentName,
                        ToSubsidiaryAccountCode = item.SubsidiaryAccountCode,
                        ToSubsidiaryAccountName = item.SubsidiaryAccountName,
                        ToCostCenterAccountCode = item.CostCenterAccountCode,
                        ToCostCenterAccountName = item.CostCenterAccountName,
                        ToProjectAccountCode = item.ProjectAccountCode,
                        ToProjectAccountName = item.ProjectAccountName,

                        FromCashDeskCode = toItem.CashDeskCode ?? 0,
                        FromCashDeskName = toItem.CashDeskName,
                    };
                }
            }

            // Bank follows the cash rule: it is filled only for a partner with a bank account and
            // no cheque, and it carries the head's Commission. A partner with both a cash desk and
            // a bank account would get both sections.
            if (toItem.BankAccountCode is not null)
            {
                if (toItem.ChequeCode == null)
                {
                    paymentItemBank = new PaymentItemBankDto
                    {
                        ToCorrespondentName = item.CorrespondentName,
                        ToCorrespondentCode = item.CorrespondentCode ?? 0,
                        ToCostCenterAccountCode = item.CostCenterAccountCode,
                        ToCostCenterAccountName = item.CostCenterAccountName,
                        ToProjectAccountCode = item.ProjectAccountCode,
                        ToProjectAccountName = item.ProjectAccountName,
                        ToSubsidiaryAccountCode = item.SubsidiaryAccountCode,
                        ToSubsidiaryAccountName = item.SubsidiaryAccountName,

                        FromBankAccountCode = toItem.BankAccountCode ?? 0,
                        FromBankAccountName = toItem.BankAccountName,

                        Commission = item.Commission
                    };
                }
            }

            // Amount, currency, tracking and cash-flow fields come from the head only, and any
            // section not chosen above stays null.
            paymentItems.Add(new PaymentItemDto
            {
                Amount = item.Amount,
                BaseAmount = item.BaseAmount,
                Cost = paymentItemCost,
                ChequeOut = paymentItemCheque,
                Bank = paymentItemBank,
                Cash = paymentItemCash,
                Code = item.Code,
                CurrencyTypeCode = item.CurrencyTypeCode,
                CurrencyTypeName = item.CurrencyTypeName,
                CurrencyRate = item.CurrencyRate,
                Summary = item.Summary,
                TrackingDate = item.TrackingDate,
                TrackingCode = item.TrackingCode,
                CashFlowCode = item.CashFlowCode
            });
        }

        // Header fields come from the document itself, and DateLocal is derived from Date through
        // the GetSystemDate extension.
        PaymentDto paymentDto = new PaymentDto
        {
            DateLocal = result.Date.GetSystemDate(),
            Date = result.Date,
            Serial = result.Serial,
            Number = result.Number,
            FiscalYear = result.FiscalYear,
            Summary = result.Summary,

            Items = paymentItems
        };

        return new BaseCommandResponse<PaymentDto>
        {
            Data = paymentDto
        };
    }
}
