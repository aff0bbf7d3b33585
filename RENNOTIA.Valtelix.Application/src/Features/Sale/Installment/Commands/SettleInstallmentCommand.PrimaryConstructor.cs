/*
 * Settles sale installments by creating a treasury receipt and then pairing accounting articles.
 * Handle builds a CreateReceiptCommand from the installments selected by the debit article codes
 * and from the payment items. It then passes the returned receipt serial to InsertSettlementAsync.
 * That method finds the receipt's treasury header, loads the credit articles of its accounting
 * document, and sends a SettleArticlesCommand pairing them with the requested debit articles. The
 * receipt must be created first, because its serial is the only link this code has to those credit
 * articles.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Sale.Installment;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Receipt;
using RENNOTIA.Valtelix.Application.Features.Treasury.Receipt.Command;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Sale.Installment.Commands;

public class SettleInstallmentCommand : IRequest<BaseCommandResponse<long>>
{
    /// <summary>
    /// Selects the installments being settled and later becomes the debit side of the article
    /// settlement.
    /// </summary>
    public IEnumerable<long> DebitAccArticleCodes { get; set; } = null!;
    /// <summary>
    /// Each item becomes one receipt item and may carry a bank part, a cash part and an incoming
    /// cheque part.
    /// </summary>
    public IEnumerable<SettleInstallmentItemParamDto> Items { get; set; } = null!;
    public DateTime Date { get; set; }
}

internal sealed class SettleInstallmentCommandHandler(
    IUnitOfWorkContext unitOfWorkContext,
    IMediator mediator,
    ITranslate translate,
    ITokenHelper tokenHelper) : IRequestHandler<SettleInstallmentCommand, BaseCommandResponse<long>>
{
    public async Task<BaseCommandResponse<long>> Handle(SettleInstallmentCommand request,
        CancellationToken cancellationToken)
    {
        // response.Data holds the new receipt's treasury document serial; the same response is
        // returned, so the caller receives that serial.
        var response = await InsertReceiptDocumentAsync(request);

        await InsertSettlementAsync(response.Data, request);

        return response;
    }

    #region Private

    private async Task<BaseCommandResponse<long>> InsertReceiptDocumentAsync(SettleInstallmentCommand request)
    {
        // Amounts are booked in the login's base currency, so the rate stays 1.
        var baseExchangeRate = 1;

        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        var installments = await unitOfWork.InvoiceRepository.GetAllInstallmentsAsync(
            selectionCriteria: request.DebitAccArticleCodes.Join(","));

        // Grouping by detail, cost center and project account rejects mixed selections; for
        // example, two installments with different cost centers form 2 groups and throw. This
        // guarantees that the First() picks below represent every selected installment.
        if (installments.Result.GroupBy(x => new
            {
                x.AccDetailAccountCode,
                x.AccCostCenterAccountCode,
                x.AccProjectAccountCode
            }).Count() > 1)
        {
            throw new ApplicationException(
                translate.GetValue(
                    "آیتم های انتخاب شده جهت تسویه باید از لحاظ حساب های تفصیل، مرکز هزینه، پروژه یکسان باشند"));
        }


        // First() throws if no installment matched. The document type and correspondent come from
        // the first installment only.
        var documentTypeCode = installments.Result.Select(x => x.DocumentTypeCode).First();
        var correspondentCode = installments.Result.Select(x => x.CorrespondentCode).First();

        // The document type supplies the correspondent subsidiary account; a null value becomes 0
        // through GetValueOrDefault.
        var documentType = await unitOfWork.DocumentTypeRepository.GetAsync(documentTypeCode);
        var costCenter = installments.Result.Select(x => x.AccCostCenterAccountCode).First();
        var project = installments.Result.Select(x => x.AccProjectAccountCode).First();

        var items = new List<ReceiptItemCommandDto>();
        foreach (var item in request.Items)
        {
            // Each payment part present on the item gets its "from" accounts from the installments
            // and its destination (bank account, cash desk) from the item.
            ReceiptItemBankCommandDto? bank = null;
            if (item.Bank is not null)
            {
                bank = new()
                {
                    FromCorrespondentCode = correspondentCode,
                    FromSubsidiaryAccountCode = documentType.CorrespondentSubsidiaryAccountCode.GetValueOrDefault(),
                    FromCostCenterAccountCode = costCenter,
                    FromProjectAccountCode = project,
                    ToBankAccountCode = item.Bank!.BankAccountCode,
                };
            }

            ReceiptItemCashCommandDto? cash = null;
            if (item.Cash is not null)
            {
                cash = new()
                {
                    FromCorrespondentCode = correspondentCode,
                    FromSubsidiaryAccountCode = documentType.CorrespondentSubsidiaryAccountCode.GetValueOrDefault(),
                    FromCostCenterAccountCode = costCenter,
                    FromProjectAccountCode = project,
                    ToCashDeskCode = item.Cash!.CashDeskCode,
                };
            }

            // Incoming cheques are always recorded with the Normal cheque type.
            ReceiptItemChequeCommandDto? chequeIn = null;
            if (item.ChequeIn is not null)
            {
                chequeIn = new()
                {
                    Date = item.ChequeIn!.Date,
                    Number = item.ChequeIn.Number,
                    SayadId = item.ChequeIn.SayadId,
                    Type = Application.Enums.Treasury.ChequeType.Normal,
                    BankName = item.ChequeIn.BankName,
                    FromCorrespondentCode = correspondentCode,
                    FromSubsidiaryAccountCode = documentType.CorrespondentSubsidiaryAccountCode.GetValueOrDefault(),
                    FromCostCenterAccountCode = costCenter,
                    FromProjectAccountCode = project,
                    PhoneNo = item.ChequeIn.PhoneNo,
                    ToCashDeskCode = item.ChequeIn.CashDeskCode,
                };
            }

            // Every receipt item uses the item's amount, the base currency and the same translated
            // summary.
            items.Add(new()
            {
                Amount = item.Amount,
                CurrencyTypeCode = tokenHelper.LoginInfo.BaseCurrencyCode,
                CurrencyRate = baseExchangeRate,
                Summary = translate.GetValue("بابت تسویه اقساط"),
                Bank = bank,
                Cash = cash,
                ChequeIn = chequeIn
            });
        }

        var command = new CreateReceiptCommand()
        {
            Items = items,
            Date = request.Date,
            Summary = translate.GetValue("بابت تسویه اقساط")
        };

        // The receipt is created through the mediator, and its response, including the serial,
        // flows back to Handle.
        return await mediator.Send(command);
    }

    /// <summary>
    /// Looks up the receipt's treasury header by serial. If no header is found, nothing is settled
    /// and no error is raised.
    /// </summary>
    private async Task InsertSettlementAsync(long trsDocumentSerial, SettleInstallmentCommand request)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        var treasuryHeader = (await unitOfWork.TreasuryDocumentRepository.GetAllHeaderAsync([trsDocumentSerial]))
            .FirstOrDefault();
        if (treasuryHeader is not null)
        {
            // The credit articles are those of the accounting document recorded on the treasury
            // header, looked up by document number and fiscal year.
            var creditArticles =
                await unitOfWork.DocumentRepository.GetArticlesLiteAsync(null, treasuryHeader.AccDocumentNumber,
                    treasuryHeader.FiscalYear);
            // All credit articles of that document are settled against all of the requested debit
            // articles in one command.
            await mediator.Send(new Application.Features.Accounting.Article.Commands.SettleArticlesCommand()
            {
                CreditArticleCodes = creditArticles.Select(x => x.Code),
                DebitArticleCodes = request.DebitAccArticleCodes
            });
        }
    }

    #endregion
}
