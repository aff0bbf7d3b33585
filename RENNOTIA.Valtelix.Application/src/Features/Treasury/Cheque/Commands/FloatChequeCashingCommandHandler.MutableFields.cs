/*
 * Handles CashFloatingChequeCommand, cashing incoming cheques by sending one FloatChequeCashing
 * treasury document per cheque code through the mediator. For each code it reads the cheque-in
 * turnover rows. The bank account on the latest row's To side is the source, and that bank's cash
 * subsidiary is the destination. Response messages and serials are collected in request order,
 * then a single log entry is written and the joined results are returned.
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

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Cheque.Commands;
internal sealed class FloatChequeCashingCommandHandler : IRequestHandler<CashFloatingChequeCommand, BaseCommandResponse<string>>
{
    private IUnitOfWorkContext unitOfWorkContext;
    private ITranslate translate;
    private IMediator mediator;

    public FloatChequeCashingCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, IMediator mediator)
    {
        this.unitOfWorkContext = unitOfWorkContext;
        this.translate = translate;
        this.mediator = mediator;
    }
    /// <summary>
    /// The request's Summary and Date go onto every document created. An empty code list yields no
    /// documents but still the success message and the log entry.
    /// </summary>
    public async Task<BaseCommandResponse<string>> Handle(CashFloatingChequeCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();
        List<string> messages = [];
        var serials = new List<long>();

        foreach (var code in request.ChequeCodes)
        {
            var chequeTurnover = await unitOfWork.TreasuryDocumentRepository.GetChequeInTurnoverAsync(code);
            // FirstOrDefault lets lastRow be null, and each lastRow?. fallback then gives 0 for
            // the bank code, subsidiary and amount. firstRow is dereferenced directly when the
            // cheque details are built.
            var lastRow = chequeTurnover.OrderByDescending(x => x.TrsArticleCode).FirstOrDefault();
            var firstRow = chequeTurnover.OrderBy(x => x.TrsArticleCode).FirstOrDefault();

            // The bank account is looked up from the latest row's To bank, where the cheque
            // currently sits.
            var bankAccountInfo = await unitOfWork.BankAccountRepository.GetAsync(lastRow?.ToBankAccountCode ?? 0);

            var from = new AssignorCommandDto();
            from.Type = AssignorType.Bank;
            from.Code = lastRow?.ToBankAccountCode ?? 0;
            from.Name = bankAccountInfo?.Name;
            from.SubsidiaryCode = lastRow?.ToSubsidiaryAccountCode ?? 0;
            from.DetailCode = lastRow?.ToDetailAccountCode;
            from.CostCenterCode = lastRow?.ToCostCenterAccountCode;
            from.ProjectCode = lastRow?.ToProjectAccountCode;

            // The destination keeps the same bank code but uses the account record's cash
            // subsidiary and detail account.
            var to = new AssignorCommandDto();
            to.Type = AssignorType.Bank;
            to.Code = lastRow?.ToBankAccountCode ?? 0;
            to.Name = bankAccountInfo?.Name;
            to.SubsidiaryCode = bankAccountInfo?.CashSubsidiaryAccountCode ?? 0;
            to.DetailCode = bankAccountInfo?.DetailAccountCode;

            // Cheque number, date, type and correspondent come from the earliest row, and the
            // amount and currency come from the latest. Example: article codes 3 and 8 give
            // firstRow 3, lastRow 8 and BaseCode 8.
            TreasuryDocumentItemCommandDto item = new()
            {
                From = from,
                To = to,
                Amount = lastRow?.Amount ?? 0,
                TrsOperationType = TrsOperationType.FloatChequeCashing,
                CurrencyTypeCode = lastRow?.CurrencyTypeCode,
                CurrencyRate = lastRow?.CurrencyRate,
                BaseCode = chequeTurnover.Max(x => x.TrsArticleCode),
                ChequeIn = new ChequeInCommandDto()
                {
                    Code = code,
                    CorrespondentCode = firstRow.FromCorrespondentCode,
                    Number = firstRow.ChequeNumber,
                    Date = firstRow.ChequeDate,
                    Type = (Enums.Treasury.ChequeType)firstRow.ChequeType,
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
            // Messages and serials line up with ChequeCodes, so the n-th serial belongs to the
            // n-th code.
            var response = await mediator.Send(command, cancellationToken);
            messages.Add(response.Message);
            serials.Add(response.Data);
        }

        messages.Add(translate.GetValue("عملیات وصول چک در جریان وصول با موفقیت انجام شد"));

        // INSERT LOG 
        await unitOfWork.TreasuryDocumentRepository.InsertLogAsync(translate.GetValue("عملیات وصول چک در جریان وصول") + " " + translate.GetValue("کد چک") + ":" + request.ChequeCodes.Join(","), "Ins", "");

        // Data is the comma-joined serials, and Message joins the per-cheque messages plus the
        // success text with HTML line breaks.
        return new BaseCommandResponse<string>()
        {
            Data = serials.Join(","),
            Message = messages.Join("<br />"),
        };
    }
}
