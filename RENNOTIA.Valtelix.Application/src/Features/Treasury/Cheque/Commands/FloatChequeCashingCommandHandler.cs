/*
 * Records the cashing of received cheques that are in collection. For each code it reads the
 * incoming cheque turnover and builds one treasury document item. The item's From side holds the
 * accounts the cheque was last posted to, and its To side is the bank's cash subsidiary. The item
 * is sent as a CreateTrsDocumentCommand through the mediator. Each code yields its own document,
 * so serials and messages are collected per cheque and joined in the response. One log entry
 * covering all codes is written after the loop.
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

internal sealed class FloatChequeCashingCommandHandler : IRequestHandler<CashFloatingChequeCommand, BaseCommandResponse<string>>
{
    private readonly IUnitOfWorkContext unitOfWorkContext;
    private readonly ITranslate translate;
    private readonly IMediator mediator;

    public FloatChequeCashingCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, IMediator mediator)
    {
        this.unitOfWorkContext = unitOfWorkContext;
        this.translate = translate;
        this.mediator = mediator;
    }
    public async Task<BaseCommandResponse<string>> Handle(CashFloatingChequeCommand request, CancellationToken cancellationToken)
    {
        // The unit of work is fetched once and shared by every cheque in the loop and by the final
        // log insert.
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();
        var messages = new List<string>();
        var serials = new List<long>();
        foreach (var code in request.ChequeCodes)
        {
            var chequeTurnover = await unitOfWork.TreasuryDocumentRepository.GetChequeInTurnoverAsync(code);
            // These are the latest and earliest rows by article code. FirstOrDefault leaves both
            // null on an empty turnover, and lastRow's null falls back to 0 in the fields below.
            var lastRow = chequeTurnover.OrderByDescending(x => x.TrsArticleCode).FirstOrDefault();
            var firstRow = chequeTurnover.OrderBy(x => x.TrsArticleCode).FirstOrDefault();
            // With no rows the lookup is made with code 0. If lastRow exists but ToBankAccountCode
            // is null, .Value throws, since ?? only covers a null row.
            var bankAccount = await unitOfWork.BankAccountRepository.GetAsync(lastRow?.ToBankAccountCode!.Value ?? 0);
            // From side: the bank and the subsidiary, detail, cost center and project accounts the
            // latest posting moved the cheque to. The name comes from the bank account record, not
            // the row.
            var cashAssignor = new AssignorCommandDto
            {
                Type = Domain.Enums.Treasury.AssignorType.BankDomestic,
                Code = lastRow?.ToBankAccountCode!.Value ?? 0,
                Name = bankAccount?.Name,
                SubsidiaryCode = lastRow?.ToSubsidiaryAccountCode ?? 0,
                DetailCode = lastRow?.ToDetailAccountCode,
                CostCenterCode = lastRow?.ToCostCenterAccountCode,
                ProjectCode = lastRow?.ToProjectAccountCode
            };
            // To side: the same bank booked to its cash subsidiary and detail account. The
            // subsidiary is 0 if the bank account is not found.
            var chequeAssignor = new AssignorCommandDto
            {
                Type = Domain.Enums.Treasury.AssignorType.BankDomestic,
                Code = lastRow?.ToBankAccountCode!.Value ?? 0,
                Name = bankAccount?.Name,
                SubsidiaryCode = bankAccount?.CashSubsidiaryAccountCode ?? 0,
                DetailCode = bankAccount?.DetailAccountCode
            };
            // Amount and currency follow the latest row, while number, date, type and the
            // FromCorrespondentCode correspondent come from the earliest row. BaseCode is the
            // highest article code, linking the new article to the latest posting. Summary takes
            // chequeTurnover.First() in repository order.
            var item = new TreasuryDocumentItemCommandDto
            {
                From = cashAssignor,
                To = chequeAssignor,
                Amount = lastRow?.Amount ?? 0,
                TrsOperationType = Domain.Enums.Treasury.TrsOperationType.ChequeReceipt,
                CurrencyTypeCode = lastRow?.CurrencyTypeCode,
                CurrencyRate = lastRow?.CurrencyRate,
                BaseCode = chequeTurnover.Max(x => x.TrsArticleCode),
                ChequeIn = new ChequeInCommandDto
                {
                    Code = code,
                    CorrespondentCode = firstRow.FromCorrespondentCode,
                    Number = firstRow.ChequeNumber,
                    Date = firstRow.ChequeDate,
                    Type = (Enums.Treasury.ChequeType)firstRow.ChequeType,
                    Summary = chequeTurnover.First().ChequeSummary
                }
            };
            var createCommand = new CreateTrsDocumentCommand
            {
                Summary = request.Summary,
                Date = request.Date,
                Items = [item],
                IssuerSystem = Domain.Enums.SystemModule.TreasuryArticle
            };
            // One document is created per cheque, and the response's Data serial is collected. For
            // example, two codes yielding serials 101 and 102 give Data "101,102".
            var createResponse = await mediator.Send(createCommand, cancellationToken);
            messages.Add(createResponse.Message);
            serials.Add(createResponse.Data);
        }
        // The success text is added after the loop regardless of each response, and all messages
        // are then joined with <br />.
        messages.Add(translate.GetValue("عملیات وصول چک در جریان وصول با موفقیت انجام شد"));
        // A single "Ins" log entry names every requested code joined by commas.
        await unitOfWork.TreasuryDocumentRepository.InsertLogAsync(translate.GetValue("عملیات وصول چک در جریان وصول") + " " + translate.GetValue("کد چک") + ":" + request.ChequeCodes.Join<long>(","), "Ins", "");
        return new BaseCommandResponse<string> { Data = serials.Join<long>(","), Message = messages.Join("<br />") };
    }
}
