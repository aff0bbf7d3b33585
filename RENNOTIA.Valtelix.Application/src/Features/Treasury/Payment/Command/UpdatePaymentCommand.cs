/*
 * Rewrites an existing treasury payment document from a payment request. Handle reads the
 * correspondent detail-account group once and the document's stored items by serial. It turns each
 * request line into a treasury document item with BuildItemAsync, then sends an
 * UpdateTrsDocumentCommand through the mediator and returns that result. Each line fills a paying
 * side and a payee side with codes looked up from the repositories. Cheque lines reuse the cheque
 * code of the stored item they rewrite.
 */
using MapsterMapper;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Document;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Payment;
using RENNOTIA.Valtelix.Application.Features.Treasury.Document.Commands;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Enums;
using RENNOTIA.Valtelix.Domain.Enums.Treasury;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Payment.Command;

public class UpdatePaymentCommand : PaymentParamDto, IRequest<BaseCommandResponse<bool>>
{
    /// <summary>
    /// Serial of the treasury document being rewritten; it selects the stored items and becomes the
    /// Serial of the update command.
    /// </summary>
    public long Serial { get; set; }
}

internal sealed class UpdatePaymentCommandHandler : IRequestHandler<UpdatePaymentCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    /// <summary>
    /// Dispatches the document update to its own handler.
    /// </summary>
    private readonly IMediator _mediator;

    public UpdatePaymentCommandHandler(IUnitOfWorkContext unitOfWorkContext, IMediator mediator)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _mediator = mediator;
    }

    public async Task<BaseCommandResponse<bool>> Handle(UpdatePaymentCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        var trsItems = new List<TreasuryDocumentItemCommandDto>();

        // The group is computed once for the whole request and only matters for cheque lines.
        var correspondentDetailAccountGroup = await GetCorrespondentDetailAccountGroupAsync(unitOfWork, request.Items);

        // Stored items are read before any line is built, so that cheque codes can be recovered
        // from them by item code.
        var currentTrsItemsResult = await unitOfWork.TreasuryDocumentRepository.GetAllItemsAsync(request.Serial);
        var currentItems = currentTrsItemsResult.Result;

        // Lines are built one at a time in request order, so the item list keeps that order.
        foreach (var item in request.Items)
            trsItems.Add(await BuildItemAsync(unitOfWork, item, correspondentDetailAccountGroup, currentItems));

        // Only the summary, date, number, serial and rebuilt items go to the document update, and
        // IssuerSystem marks it as coming from Treasury.
        var command = new UpdateTrsDocumentCommand()
        {
            Summary = request.Summary,
            Date = request.Date,
            Items = trsItems,
            IssuerSystem = SystemModule.Treasury,
            Serial = request.Serial,
            Number = request.Number,
        };
        // The update handler's response is returned unchanged.
        return await _mediator.Send(command, cancellationToken);
    }

    /// <summary>
    /// The correspondent detail-account group of the payment lines.
    /// </summary>
    internal static async Task<long> GetCorrespondentDetailAccountGroupAsync(IUnitOfWork unitOfWork, IEnumerable<PaymentItemCommandDto> items)
    {
        // ساخت لیست حسابهای تفصیلی طرف‌حساب
        var correspondentDetailAccountGroup = 0L;

        // With no cheque-out line the result stays 0 and the key-value lookup is skipped.
        if (items.Any(x => x.ChequeOut != null))
        {
            // The group code comes from a configured key-value entry and is converted with ToLong,
            // given -1 as its argument.
            var groupCode = await unitOfWork.KeyValueRepository.GetValueAsync("LinkHesab", "Person_Group", "");
            correspondentDetailAccountGroup = groupCode.ToLong(-1);
        }

        return correspondentDetailAccountGroup;
    }

    /// <summary>
    /// One request line as the payment item of the treasury document. A cheque line keeps the
    /// cheque code of the stored line it rewrites (none for a new payment).
    /// </summary>
    internal static async Task<TreasuryDocumentItemCommandDto> BuildItemAsync(IUnitOfWork unitOfWork, PaymentItemCommandDto item,
        long correspondentDetailAccountGroup, IEnumerable<TreasuryDocumentItemDto> currentItems)
    {
        // The four part checks below are separate ifs rather than else-ifs, in the order cash,
        // bank, cheque-out, cost. When a line has several parts set, a later block overwrites
        // whatever fields an earlier one set.
        var from = new AssignorCommandDto();
        var to = new AssignorCommandDto();
        ChequeOutCommandDto? chequeOut = null;
        // Commission starts at 0 and is replaced only by the bank and cost parts, so cash and
        // cheque lines keep 0.
        decimal? commission = 0;

        if (item.Cash != null)
        {
            var toCorrespondent = await unitOfWork.CorrespondentRepository.GetAsync(item.Cash.ToCorrespondentCode);
            to.Type = AssignorType.Correspondent;
            to.Code = item.Cash.ToCorrespondentCode;
            to.Name = toCorrespondent?.Name;
            to.SubsidiaryCode = item.Cash.ToSubsidiaryAccountCode;
            to.DetailCode = toCorrespondent?.DetailAccountCode;
            to.CostCenterCode = item.Cash.ToCostCenterAccountCode;
            to.ProjectCode = item.Cash.ToProjectAccountCode;

            var fromCashDesk = await unitOfWork.CashDeskRepository.GetAsync(item.Cash.FromCashDeskCode);
            from.Type = AssignorType.CashDesk;
            from.Code = item.Cash.FromCashDeskCode;
            from.Name = fromCashDesk?.Name;
            // An unknown cash desk gives subsidiary code 0 and a null name and detail code rather
            // than an error.
            from.SubsidiaryCode = fromCashDesk?.CashSubsidiaryAccountCode ?? 0;
            from.DetailCode = fromCashDesk?.DetailAccountCode;
            // The paying side reuses the payee's cost center and project, so both sides of the
            // item post to the same ones.
            from.CostCenterCode = to.CostCenterCode;
            from.ProjectCode = to.ProjectCode;
        }

        if (item.Bank != null)
        {
            var toCorrespondent = await unitOfWork.CorrespondentRepository.GetAsync(item.Bank.ToCorrespondentCode);
            to.Type = AssignorType.Correspondent;
            to.Code = item.Bank.ToCorrespondentCode;
            to.Name = toCorrespondent?.Name;
            to.SubsidiaryCode = item.Bank.ToSubsidiaryAccountCode;
            to.DetailCode = toCorrespondent?.DetailAccountCode;
            to.CostCenterCode = item.Bank.ToCostCenterAccountCode;
            to.ProjectCode = item.Bank.ToProjectAccountCode;

            var fromBankAccount = await unitOfWork.BankAccountRepository.GetAsync(item.Bank.FromBankAccountCode);
            from.Type = AssignorType.BankAccount;
            from.Code = item.Bank.FromBankAccountCode;
            from.Name = fromBankAccount?.Name;
            from.SubsidiaryCode = fromBankAccount?.CashSubsidiaryAccountCode ?? 0;
            from.DetailCode = fromBankAccount?.DetailAccountCode;
            from.CostCenterCode = to.CostCenterCode;
            from.ProjectCode = to.ProjectCode;

            // Only the bank part carries a commission; its payee accounts mirror the cash case.
            commission = item.Bank.Commission;
        }

        if (item.ChequeOut != null)
        {
            // برای به‌روزرسانی یک چک‌تنخواه باید سند و آیتم‌های آن را به‌روز
            // رسانی کنیم چون این چک تنخواه به پکیج ارسال داده شده است و اگر
            // به‌روزرسانی نشود و صرفا کد چک حفاظت شود، در پکیج یک چک جدید
            // ساخته می شود
            var currentItem = currentItems.FirstOrDefault(x => x.Code == item.Code);
            // The cheque code is taken first from the stored item with the same code, then from a
            // stored item whose LinkCode points to this line. With neither, the cheque-out code
            // stays null, as for a new payment.
            var currentItem2 = currentItems.FirstOrDefault(x => x.LinkCode == item.Code);

            var toCorrespondent = await unitOfWork.CorrespondentRepository.GetAsync(item.ChequeOut.ToCorrespondentCode);
            to.Type = AssignorType.Correspondent;
            to.Code = item.ChequeOut.ToCorrespondentCode;
            to.Name = toCorrespondent?.Name;
            to.SubsidiaryCode = item.ChequeOut.ToSubsidiaryAccountCode;
            to.DetailCode = toCorrespondent?.DetailAccountCode;
            to.CostCenterCode = item.ChequeOut.ToCostCenterAccountCode;
            to.ProjectCode = item.ChequeOut.ToProjectAccountCode;

            var toChequeBook = await unitOfWork.ChequeBookRepository.GetAsync(item.ChequeOut.FromChequeBookCode);
            // The paying bank account is the one named by the cheque book's BankCode, not a
            // bank-account field of the request.
            var fromBankAccount = await unitOfWork.BankAccountRepository.GetAsync(toChequeBook.BankCode);
            var fromDetailAccountCode = fromBankAccount?.DetailAccountCode;
            // For example, a Guarantee cheque posts from the bank account's guarantee subsidiary
            // account, while any other type posts from its payable-cheque subsidiary account.
            var fromSubsidiaryAccountCode = item.ChequeOut.Type == Application.Enums.Treasury.ChequeType.Guarantee ? fromBankAccount.GuaranteeSubsidiaryAccountCode!.Value : fromBankAccount.PayableChequeSubsidiaryAccountCode;
            // For a non-guarantee cheque, when that subsidiary account is linked to the
            // correspondent detail-account group, the paying side uses the payee's detail account
            // instead of the bank account's.
            if (item.ChequeOut.Type != Application.Enums.Treasury.ChequeType.Guarantee)
            {
                if (await unitOfWork.SubsidiaryAccountRepository
                    .HasLinkDetailAccountGroupAsync(correspondentDetailAccountGroup, fromSubsidiaryAccountCode))
                {
                    fromDetailAccountCode = to.DetailCode;
                }
            }

            from.Type = AssignorType.BankAccount;
            // Code and name come from the cheque book, not from the looked-up bank account.
            from.Code = toChequeBook.BankCode;
            from.Name = toChequeBook.BankName;
            from.SubsidiaryCode = fromSubsidiaryAccountCode;
            from.DetailCode = fromDetailAccountCode;
            from.CostCenterCode = to.CostCenterCode;
            from.ProjectCode = to.ProjectCode;

            // The request line itself is changed here: the cheque number and local cheque date
            // become its tracking code and date, which the returned item then copies.
            item.TrackingCode = item.ChequeOut.Number;
            item.TrackingDate = item.ChequeOut.Date?.GetSystemDate();
            chequeOut = new ChequeOutCommandDto
            {
                CorrespondentCode = item.ChequeOut.ToCorrespondentCode,
                Type = item.ChequeOut.Type,
                Number = item.ChequeOut.Number,
                SayadId = item.ChequeOut.SayadId,
                Date = item.ChequeOut.Date,
                Summary = item.Summary,
                ChequeBookCode = item.ChequeOut.FromChequeBookCode,
                Code = currentItem?.ChequeCode ?? currentItem2?.ChequeCode,
            };
        }

        if (item.Cost != null)
        {
            // Cost types are looked up with the Cost kind, and an unknown type leaves the name
            // null and the payee subsidiary code 0.
            var costType = await unitOfWork.CostIncomeTypeRepository.GetAsync(item.Cost.CostTypeCode, Application.Enums.Treasury.CostIncomeCommandType.Cost);
            to.Type = AssignorType.CostType;
            to.Code = item.Cost.CostTypeCode;
            to.Name = costType?.Name;
            to.SubsidiaryCode = costType?.SubsidiaryAccountCode ?? 0;
            to.DetailCode = item.Cost.ToDetailAccountCode;
            to.CostCenterCode = item.Cost.ToCostCenterAccountCode;
            to.ProjectCode = item.Cost.ToProjectAccountCode;

            // The paying side is a free account whose codes come straight from the request; this
            // block sets no code or name for it.
            from.Type = AssignorType.FreeAccount;
            from.SubsidiaryCode = item.Cost.FromSubsidiaryAccountCode;
            from.DetailCode = item.Cost.FromDetailAccountCode;
            from.CostCenterCode = item.Cost.FromCostCenterAccountCode;
            from.ProjectCode = item.Cost.FromProjectAccountCode;

            commission = item.Cost.Commission;
        }

        // Code is the request line's code, the same one used above to find the stored item.
        return new TreasuryDocumentItemCommandDto
        {
            From = from,
            To = to,
            TrsOperationType = TrsOperationType.Payment,
            ChequeOut = chequeOut,
            Amount = item.Amount,
            CurrencyTypeCode = item.CurrencyTypeCode,
            CurrencyRate = item.CurrencyRate,
            Summary = item.Summary,
            TrackingCode = item.TrackingCode,
            TrackingDate = item.TrackingDate,
            Commission = commission,
            Code = item.Code,
        };
    }
}
