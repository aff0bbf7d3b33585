/*
 * Rebuilds a receipt view from one stored treasury document. Stored rows come in pairs: a row with
 * no link code feeds the From fields, and the row whose link code equals that row's code feeds the
 * To fields. The handler walks the unlinked rows and finds each one's partner. From the partner's
 * fields it decides which detail blocks (income, cheque, cash, bank) to fill. It then wraps the
 * item list with the document header in a response, which is never marked as failed here.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Receipt;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Enums.Treasury;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Receipt.Queries;

public class GetReceiptQuery : IRequest<BaseCommandResponse<ReceiptDto>>
{
    public long Serial { get; set; }
}


internal sealed class GetReceiptQueryHandler : IRequestHandler<GetReceiptQuery, BaseCommandResponse<ReceiptDto>>
{
    IUnitOfWorkContext _unitOfWorkContext;

    public GetReceiptQueryHandler(IUnitOfWorkContext unitOfWorkContext
                )
    {
        _unitOfWorkContext = unitOfWorkContext;
    }
    public async Task<BaseCommandResponse<ReceiptDto>> Handle(GetReceiptQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // The document is loaded by serial and by the operation type passed. The two middle
        // arguments are left null.
        var document = await unitOfWork.TreasuryDocumentRepository.GetAsync(request.Serial, null, null, TrsOperationType.DearBanker);
        // Only unlinked rows start an item. Their linked partners are read through them and are
        // never emitted on their own, so the result has one item per pair.
        var items = document.Items.Where(x => x.LinkCode == null);
        List<ReceiptItemDto> receiptItems = new List<ReceiptItemDto>();
        foreach (var item in items)
        {
            ReceiptItemIncomeDto? income = null;
            ReceiptItemChequeDto? cheque = null;
            ReceiptItemCashDto? cash = null;
            ReceiptItemBankDto? bank = null;

            // First requires a partner row for every unlinked row. The partner supplies the
            // destination side of every block below.
            var toItem = document.Items.First(x => x.LinkCode == item.Code);
            // Income is filled whenever the source row carries an income type, independently of
            // the other blocks. One item can therefore have an income block and also a cheque,
            // cash or bank block.
            if (item.CostIncomeTypeCode != null)
            {
                income = new ReceiptItemIncomeDto()
                {
                    IncomeTypeCode = item.CostIncomeTypeCode.Value,
                    IncomeTypeName = item.CostIncomeTypeName,

                    FromDetailAccountCode = item.DetailAccountCode,
                    FromDetailAccountName = item.DetailAccountName,
                    FromCostCenterAccountCode = item.CostCenterAccountCode,
                    FromCostCenterAccountName = item.CostCenterAccountName,
                    FromProjectAccountCode = item.ProjectAccountCode,
                    FromProjectAccountName = item.ProjectAccountName,
                    ToDetailAccountCode = toItem.DetailAccountCode,
                    ToDetailAccountName = toItem.DetailAccountName,
                    ToCostCenterAccountCode = toItem.CostCenterAccountCode,
                    ToCostCenterAccountName = toItem.CostCenterAccountName,
                    ToProjectAccountCode = toItem.ProjectAccountCode,
                    ToProjectAccountName = toItem.ProjectAccountName,
                    ToSubsidiaryAccountCode = toItem.SubsidiaryAccountCode,
                    ToSubsidiaryAccountName = toItem.SubsidiaryAccountName

                };
            }

            // A cheque number on the partner makes the item a cheque item. The cheque type is read
            // with a forced Value, so a cheque row is expected to carry a type. The cheque's local
            // date is derived the same way as the header's.
            if (toItem.ChequeCode != null)
            {
                cheque = new ReceiptItemChequeDto()
                {
                    FromCorrespondentCode = item.CorrespondentCode.GetValueOrDefault(),
                    FromCorrespondentName = item.CorrespondentName,

                    FromSubsidiaryAccountCode = item.SubsidiaryAccountCode,
                    FromSubsidiaryAccountName = item.SubsidiaryAccountName,
                    FromCostCenterAccountCode = item.CostCenterAccountCode,
                    FromCostCenterAccountName = item.CostCenterAccountName,
                    FromProjectAccountCode = item.ProjectAccountCode,
                    FromProjectAccountName = item.ProjectAccountName,
                    ToCashDeskCode = toItem.CashDeskCode.GetValueOrDefault(),
                    ToCashDeskName = toItem.CashDeskName,
                    Date = toItem.ChequeDate,
                    DateLocal = toItem.ChequeDate?.GetSystemDate(),
                    Number = toItem.ChequeNumber,
                    SayadId = toItem.ChequeSayadId,
                    Type = (RENNOTIA.Valtelix.Application.Enums.Treasury.ChequeType)toItem.ChequeType!.Value,
                    BankName = toItem.BankName
                };
            }
            // Cash is built only when the partner has a cash desk and no cheque. Example: a
            // partner with both a cheque code and a cash desk code yields a cheque block whose
            // ToCashDesk is that desk, and cash stays null.
            if (toItem.CashDeskCode != null)
            {
                if (toItem.ChequeCode == null)
                    cash = new ReceiptItemCashDto()
                    {
                        FromCorrespondentCode = item.CorrespondentCode.GetValueOrDefault(),
                        FromCorrespondentName = item.CorrespondentName,

                        FromSubsidiaryAccountCode = item.SubsidiaryAccountCode,
                        FromSubsidiaryAccountName = item.SubsidiaryAccountName,
                        FromCostCenterAccountCode = item.CostCenterAccountCode,
                        FromCostCenterAccountName = item.CostCenterAccountName,
                        FromProjectAccountCode = item.ProjectAccountCode,
                        FromProjectAccountName = item.ProjectAccountName,

                        ToCashDeskCode = toItem.CashDeskCode!.Value,
                        ToCashDeskName = toItem.CashDeskName,
                        TrackingCode = item.TrackingCode
                    };
            }
            // Bank follows the same rule: it needs a bank account on the partner and no cheque
            // code. A cheque partner that also has a bank account still produces only the cheque
            // block.
            if (toItem.BankAccountCode != null)
            {
                if (toItem.ChequeCode == null)
                    bank = new ReceiptItemBankDto()
                    {
                        FromCorrespondentName = item.CorrespondentName,
                        FromCorrespondentCode = item.CorrespondentCode.GetValueOrDefault(),
                        FromCostCenterAccountCode = item.CostCenterAccountCode,
                        FromCostCenterAccountName = item.CostCenterAccountName,
                        FromProjectAccountCode = item.ProjectAccountCode,
                        FromProjectAccountName = item.ProjectAccountName,
                        FromSubsidiaryAccountCode = item.SubsidiaryAccountCode,
                        FromSubsidiaryAccountName = item.SubsidiaryAccountName,
                        ToBankAccountCode = toItem.BankAccountCode!.Value,
                        ToBankAccountName = toItem.BankAccountName,
                        TrackingCode = item.TrackingCode
                    };
            }

            // Amounts, currency, tracking data and cash flow come from the source row. The partner
            // row contributes only to the detail blocks.
            receiptItems.Add(new ReceiptItemDto()
            {
                Amount = item.Amount,
                BaseAmount = item.BaseAmount,
                Income = income,
                ChequeIn = cheque,
                Bank = bank,
                Cash = cash,
                Code = item.Code,
                CurrencyTypeCode = item.CurrencyTypeCode,
                CurrencyTypeName = item.CurrencyTypeName,
                CurrencyRate = item.CurrencyRate,
                Summary = item.Summary,
                TrackingCode = item.TrackingCode,
                TrackingDate = item.TrackingDate,
                CashFlowCode = item.CashFlowCode

            });



        }
        // The header is copied from the document. DateLocal holds the stored date converted by
        // GetSystemDate next to the raw Date.
        var receipt = new ReceiptDto()
        {
            DateLocal = document.Date.GetSystemDate(),
            Date = document.Date,
            Serial = document.Serial,
            Number = document.Number,
            FiscalYear = document.FiscalYear,
            Summary = document.Summary,
            Items = receiptItems
        };
        return new BaseCommandResponse<ReceiptDto>()
        {
            Data = receipt
        };

    }
}
