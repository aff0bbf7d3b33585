/*
 * Cashes a batch of paid (outgoing) cheques. For each cheque code, in request order, it reads the
 * cheque's turnover rows and looks up the bank account on the latest row. It then builds one
 * CashChequeOut item and sends a CreateTrsDocumentCommand through the mediator, so each cheque
 * gets its own treasury document. After the loop it writes one log entry naming every code and
 * returns the collected serials and messages.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Cheque;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Document;
using RENNOTIA.Valtelix.Application.Features.Treasury.Cheque.Commands;
using RENNOTIA.Valtelix.Application.Features.Treasury.Document.Commands;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Enums.Treasury;
using Utils;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Cheque.Commands;
public class CashPaymentChequeCommand : IRequest<BaseCommandResponse<string>>
{
    public string Summary { get; set; }
    public DateTime Date { get; set; }
    public IEnumerable<long> ChequeCodes { get; set; }

}
internal sealed class CashPaymentChequeCommandHandler : IRequestHandler<CashPaymentChequeCommand, BaseCommandResponse<string>>
{
    private IUnitOfWorkContext unitOfWorkContext;
    private ITranslate translate;
    private IMediator mediator;

    public CashPaymentChequeCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, IMediator mediator)
    {
        this.unitOfWorkContext = unitOfWorkContext;
        this.translate = translate;
        this.mediator = mediator;
    }
    /// <summary>
    /// Cheques are processed one at a time, each document send awaited before the next, so an
    /// exception on a later cheque stops the loop after earlier commands were sent. An empty
    /// ChequeCodes list still adds the success message and writes the log.
    /// </summary>
    public async Task<BaseCommandResponse<string>> Handle(CashPaymentChequeCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();
        List<string> messages = [];
        var serials = new List<long>();

        foreach (var code in request.ChequeCodes)
        {
            // First throws if a cheque has no turnover rows, and the ! with .Value throws when the
            // latest row has no bank code.
            var chequeTurnover = await unitOfWork.TreasuryDocumentRepository.GetChequeOutTurnoverAsync(code);
            var lastRow = chequeTurnover.OrderByDescending(x => x.TrsArticleCode).First();
            var firstRow = chequeTurnover.OrderBy(x => x.TrsArticleCode).First();
            var bankAccountInfo = await unitOfWork.BankAccountRepository.GetAsync(lastRow.FromBankAccountCode!.Value);

            var from = new AssignorCommandDto();
            from.Type = AssignorType.Bank;
            from.Code = lastRow.FromBankAccountCode ?? 0;
            from.Name = lastRow.FromBankAccountName;
            from.SubsidiaryCode = lastRow.FromSubsidiaryAccountCode;
            from.DetailCode = lastRow.FromDetailAccountCode;
            from.CostCenterCode = lastRow.FromCostCenterAccountCode;
            from.ProjectCode = lastRow.FromProjectAccountCode;

            // Same bank as the from side, but the subsidiary and detail come from the bank account
            // record; the subsidiary falls back to 0 if the lookup returned null.
            var to = new AssignorCommandDto();
            to.Type = AssignorType.Bank;
            to.Code = lastRow.FromBankAccountCode ?? 0;
            to.Name = lastRow.FromBankAccountName;
            to.SubsidiaryCode = bankAccountInfo?.CashSubsidiaryAccountCode ?? 0;
            to.DetailCode = bankAccountInfo?.DetailAccountCode;

            // From takes the bank-cash side and To the latest row's accounts. Example: article
            // codes 5, 9, 12 give lastRow 12 (amount, currency, number, date, type), firstRow 5
            // (correspondent) and BaseCode 12; Summary comes from whichever row the repository
            // returned first.
            TreasuryDocumentItemCommandDto item = new()
            {
                From = to,
                To = from,
                Amount = lastRow.Amount,
                TrsOperationType = TrsOperationType.CashChequeOut,
                CurrencyTypeCode = lastRow.CurrencyTypeCode,
                CurrencyRate = lastRow.CurrencyRate,
                BaseCode = chequeTurnover.Max(x => x.TrsArticleCode),
                ChequeOut = new ChequeOutCommandDto()
                {
                    Code = code,
                    Number = lastRow.ChequeNumber,
                    Date = lastRow.ChequeDate,
                    Type = (Enums.Treasury.ChequeType)lastRow.ChequeType,
                    CorrespondentCode = firstRow.ToCorrespondentCode,
                    Summary = chequeTurnover.First().ChequeSummary
                }
            };
            CreateTrsDocumentCommand command = new()
            {
                Summary = request.Summary,
                Date = request.Date,
                Items = [item],
                IssuerSystem = Domain.Enums.SystemModule.Treasury
            };
            // The n-th serial in Data belongs to the n-th cheque code.
            var response = await mediator.Send(command, cancellationToken);
            messages.Add(response.Message);
            serials.Add(response.Data);
        }

        messages.Add(translate.GetValue("عملیات اعلام وصول چک پرداختی با موفقیت انجام شد"));

        // INSERT LOG 
        await unitOfWork.TreasuryDocumentRepository.InsertLogAsync(translate.GetValue("عملیات اعلام وصول چک پرداختی") + " " + translate.GetValue("کد چک") + ":" + request.ChequeCodes.Join(","), "Ins", "");

        // Message holds each per-cheque message plus the success text, separated by HTML line
        // breaks.
        return new BaseCommandResponse<string>()
        {
            Data = serials.Join(","),
            Message = messages.Join("<br />"),
        };
    }
}
