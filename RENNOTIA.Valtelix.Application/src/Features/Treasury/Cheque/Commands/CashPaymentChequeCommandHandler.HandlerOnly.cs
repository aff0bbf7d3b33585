/*
 * Records the cashing of issued cheques. For each cheque code it reads the cheque's outgoing
 * turnover and builds a single-item treasury document. The item's From side is the bank account's
 * cash subsidiary and its To side is the accounts the cheque was last posted from. The document is
 * sent as a CreateTrsDocumentCommand through the mediator. Every cheque becomes a separate
 * document, so the serial and message from each response are gathered and joined at the end. After
 * the loop, one log entry lists all requested codes.
 */
using MediatR;

using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Document;
using RENNOTIA.Valtelix.Application.Features.Treasury.Document.Commands;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Enums.Treasury;

using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Cheque.Commands;

internal sealed class CashPaymentChequeCommandHandler : IRequestHandler<CashPaymentChequeCommand, BaseCommandResponse<string>>
{
    private readonly IUnitOfWorkContext unitOfWorkContext;
    private readonly ITranslate translate;
    private readonly IMediator mediator;

    public CashPaymentChequeCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, IMediator mediator)
    {
        this.unitOfWorkContext = unitOfWorkContext;
        this.translate = translate;
        this.mediator = mediator;
    }
    public async Task<BaseCommandResponse<string>> Handle(CashPaymentChequeCommand request, CancellationToken cancellationToken)
    {
        // The unit of work is fetched once and shared by every cheque in the loop and by the final
        // log insert.
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();
        var messages = new List<string>();
        var serials = new List<long>();
        foreach (var code in request.ChequeCodes)
        {
            var chequeTurnover = await unitOfWork.TreasuryDocumentRepository.GetChequeOutTurnoverAsync(code);
            // Rows are ordered by article code: the highest is the cheque's latest posting and the
            // lowest its first. An empty turnover makes First() throw, so each code must already
            // have postings.
            var lastRow = chequeTurnover.OrderByDescending(x => x.TrsArticleCode).First();
            var firstRow = chequeTurnover.OrderBy(x => x.TrsArticleCode).First();
            // FromBankAccountCode must be set on the latest row, because .Value on a null code
            // throws. A missing bank account only zeroes the cash subsidiary below.
            var bankAccount = await unitOfWork.BankAccountRepository.GetAsync(lastRow.FromBankAccountCode!.Value);
            var bankAssignor = new AssignorCommandDto
            {
                Type = Domain.Enums.Treasury.AssignorType.BankDomestic,
                Code = lastRow.FromBankAccountCode!.Value,
                Name = lastRow.FromBankAccountName,
                SubsidiaryCode = lastRow.FromSubsidiaryAccountCode,
                DetailCode = lastRow.FromDetailAccountCode,
                CostCenterCode = lastRow.FromCostCenterAccountCode,
                ProjectCode = lastRow.FromProjectAccountCode
            };
            // From side: the same bank, but booked to the bank's cash subsidiary and detail
            // account. SubsidiaryCode falls back to 0 when the bank account is not found.
            var cheuqCashAssignor = new AssignorCommandDto
            {
                Type = Domain.Enums.Treasury.AssignorType.BankDomestic,
                Code = lastRow.FromBankAccountCode!.Value,
                Name = lastRow.FromBankAccountName,
                SubsidiaryCode = bankAccount?.CashSubsidiaryAccountCode ?? 0,
                DetailCode = bankAccount?.DetailAccountCode
            };
            // Amount, currency and cheque number, date and type come from the latest row, and the
            // correspondent from the earliest. BaseCode is the highest article code, which is the
            // latest row's, tying the new article to it. Summary uses chequeTurnover.First() in
            // the repository's own order, not the lowest code.
            var item = new TreasuryDocumentItemCommandDto
            {
                From = cheuqCashAssignor,
                To = bankAssignor,
                Amount = lastRow.Amount,
                TrsOperationType = Domain.Enums.Treasury.TrsOperationType.ChequePaymentDeposited,
                CurrencyTypeCode = lastRow.CurrencyTypeCode,
                CurrencyRate = lastRow.CurrencyRate,
                BaseCode = chequeTurnover.Max(x => x.TrsArticleCode),
                ChequeOut = new ChequeOutCommandDto
                {
                    Code = code,
                    Number = lastRow.ChequeNumber,
                    Date = lastRow.ChequeDate,
                    Type = (Enums.Treasury.ChequeType)lastRow.ChequeType,
                    CorrespondentCode = firstRow.ToCorrespondentCode,
                    Summary =chequeTurnover.First().ChequeSummary
                }
            };
            var createCommand = new CreateTrsDocumentCommand
            {
                Summary = request.Summary,
                Date = request.Date,
                Items = [item],
                IssuerSystem = Domain.Enums.SystemModule.TreasuryArticle
            };
            // Each cheque is sent as its own document, and Data is the created serial. For
            // example, codes 5 and 9 returning 101 and 102 give Data "101,102".
            var createResponse = await mediator.Send(createCommand, cancellationToken);
            messages.Add(createResponse.Message);
            serials.Add(createResponse.Data);
        }
        // The success text is appended without inspecting the per-cheque responses, and all
        // messages are joined with <br /> for HTML display.
        messages.Add(translate.GetValue("عملیات اعلام وصول چک پرداختی با موفقیت انجام شد"));
        // A single "Ins" log entry names all requested codes joined by commas.
        await unitOfWork.TreasuryDocumentRepository.InsertLogAsync(translate.GetValue("عملیات اعلام وصول چک پرداختی") + " " + translate.GetValue("کد چک") + ":" + request.ChequeCodes.Join<long>(","), "Ins", "");
        return new BaseCommandResponse<string> { Data = serials.Join<long>(","), Message = messages.Join("<br />") };
    }
}
