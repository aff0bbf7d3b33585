/*
 * Deposits incoming cheques held in a cash desk into a bank account, posting one treasury document
 * per cheque code. For each code, Handle reads the cheque's incoming turnover rows, takes the
 * source cash desk from the newest row and the correspondent from the oldest row, and builds the
 * bank side from the requested bank account. Each document is created through the mediator with a
 * CreateTrsDocumentCommand. The returned messages and serials are combined into one response, and
 * a single log entry is written after all cheques are processed.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.BankAccount;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Cheque;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Document;
using RENNOTIA.Valtelix.Application.Enums.Treasury;
using RENNOTIA.Valtelix.Application.Features.Treasury.Document.Commands;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Enums;
using RENNOTIA.Valtelix.Domain.Enums.Treasury;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Cheque.Commands;

/// <summary>
/// Request for a direct bank deposit. Every cheque code goes to the single bank account given by
/// BankAccountCode, and all documents share the same Summary and Date.
/// </summary>
public class CashChequeToBankCommand : IRequest<BaseCommandResponse<string>>
{
    public string Summary { get; set; }
    public DateTime Date { get; set; }
    public IEnumerable<long> ChequeCodes { get; set; }
    public long BankAccountCode { get; set; }
}

internal sealed class CashChequeToBankCommandHandler : IRequestHandler<CashChequeToBankCommand, BaseCommandResponse<string>>
{
    #region Constructor  
    private IUnitOfWorkContext unitOfWorkContext;
    private readonly ITranslate translate;
    private readonly IMediator mediator;

    public CashChequeToBankCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, IMediator mediator)
    {
        this.unitOfWorkContext = unitOfWorkContext;
        this.translate = translate;
        this.mediator = mediator;
    }
    #endregion

    #region Method  
    public async Task<BaseCommandResponse<string>> Handle(CashChequeToBankCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();
        List<string> messages = [];
        List<long> serials = [];
        // One document per code. An empty list produces no documents, yet the success message and
        // log entry are still added.
        foreach (var code in request.ChequeCodes)
        {
            var chequeTurnover = await unitOfWork.TreasuryDocumentRepository.GetChequeInTurnoverAsync(code);

            var from = new AssignorCommandDto();
            // Rows are sorted by article code. The newest row shows where the cheque sits now (its
            // To cash desk), and the oldest shows who gave it (its From correspondent). First
            // throws InvalidOperationException when no rows are returned.
            var lastRow = chequeTurnover.OrderByDescending(x => x.TrsArticleCode).First();
            var firstRow = chequeTurnover.OrderBy(x => x.TrsArticleCode).First();
            from.Type = AssignorType.CashDesk;
            // A missing cash desk code becomes 0.
            from.Code = lastRow.ToCashDeskCode.GetValueOrDefault();
            from.Name = lastRow.ToCashDeskName!;
            from.SubsidiaryCode = lastRow.ToSubsidiaryAccountCode;
            from.DetailCode = lastRow.ToDetailAccountCode!;
            from.CostCenterCode = lastRow.ToCostCenterAccountCode;
            from.ProjectCode = lastRow.ToProjectAccountCode;

            var to = new AssignorCommandDto();
            // The same bank account is looked up again on each iteration, because the request
            // holds one BankAccountCode for all cheques.
            var account = await unitOfWork.BankAccountRepository.GetAsync(request.BankAccountCode);
            to.Type = AssignorType.Banking;
            to.Code = request.BankAccountCode;
            to.Name = account.Name;
            // The bank side uses the account's cash subsidiary code and detail code. Cost center
            // and project stay at their DTO defaults.
            to.SubsidiaryCode = account.CashSubsidiaryAccountCode;
            to.DetailCode = account.DetailAccountCode;

            // Amount and currency come from the newest row, while BaseCode is the highest article
            // code. For rows 5 and 9, both use row 9.
            var items = new TreasuryDocumentItemCommandDto()
            {
                From = from,
                To = to,
                Amount = lastRow.Amount,
                TrsOperationType = TrsOperationType.ChequeDeposit,
                CurrencyTypeCode = lastRow.CurrencyTypeCode,
                CurrencyRate = lastRow.CurrencyRate,
                BaseCode = chequeTurnover.Max(x => x.TrsArticleCode),
                ChequeIn = new ChequeInCommandDto()
                {
                    Code = code,
                    Number = lastRow.ChequeNumber!,
                    Date = lastRow.ChequeDate,
                    Type = (ChequeType)lastRow.ChequeType!,
                    CorrespondentCode = firstRow.FromCorrespondentCode,
                    Summary = chequeTurnover.First().ChequeSummary,
                }
            };


            var command = new CreateTrsDocumentCommand()
            {
                Summary = request.Summary,
                Date = request.Date,
                Items = [items],
                IssuerSystem = SystemModule.Treasury
            };


            // Message and serial are collected in cheque-code order. An exception stops the loop
            // before the success message and log entry.
            var result = await mediator.Send(command, cancellationToken);
            messages.Add(result.Message);
            serials.Add(result.Data);
        }

        // Appended after all per-document messages. The log entry that follows records the
        // requested cheque codes, not the created serials.
        messages.Add(translate.GetValue("عملیات وصول مستقیم چک به بانک با موفقیت انجام شد"));


        //Log...
        await unitOfWork.TreasuryDocumentRepository.InsertLogAsync(translate.GetValue("عملیات مستقیم وصول چک به بانک") + " " + translate.GetValue("کد چک") + ":" + request.ChequeCodes.Join(","), "Ins", "");
        return new BaseCommandResponse<string>()
        {
            Data = serials.Join(","), // Join document serials with ,
            Message = messages.Join("<br />") // Join messages with <br />
        };


    }
    #endregion
}
