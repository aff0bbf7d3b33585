/*
 * Moves incoming cheques from the cash desk that currently holds them to a requested cash desk,
 * posting one treasury document per cheque code. For each code, Handle loads the cheque's incoming
 * turnover rows and takes the source cash desk from the newest row and the correspondent from the
 * oldest row. The destination comes from the cash desk repository. Each document is created by
 * sending a CreateTrsDocumentCommand through the mediator, and the resulting messages and serials
 * are joined into one response after a single log entry is written.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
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
/// Every listed cheque is posted to the one cash desk in CashDeskCode, and all documents share the
/// same Summary and Date.
/// </summary>
public class CashChequeToCashDeskCommand : IRequest<BaseCommandResponse<string>>
{
    public string Summary { get; set; }
    public DateTime Date { get; set; }
    public IEnumerable<long> ChequeCodes { get; set; }
    public long CashDeskCode { get; set; }
}

internal sealed class CashChequeToCashDeskCommandHandler : IRequestHandler<CashChequeToCashDeskCommand, BaseCommandResponse<string>>
{
    #region Constructor  
    private IUnitOfWorkContext unitOfWorkContext;
    private readonly ITranslate translate;
    private readonly IMediator mediator;

    public CashChequeToCashDeskCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, IMediator mediator)
    {
        this.unitOfWorkContext = unitOfWorkContext;
        this.translate = translate;
        this.mediator = mediator;
    }
    #endregion

    #region Method  
    public async Task<BaseCommandResponse<string>> Handle(CashChequeToCashDeskCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();
        List<string> messages = [];
        List<long> serials = [];
        // N codes produce N documents. For an empty list, only the success message, an empty
        // serial list and the log entry remain.
        foreach (var code in request.ChequeCodes)
        {
            var chequeTurnover = await unitOfWork.TreasuryDocumentRepository.GetChequeInTurnoverAsync(code);

            var from = new AssignorCommandDto();
            // Sorted by article code. For rows 3, 7 and 12, lastRow is row 12 and firstRow is row
            // 3. If the repository returns no rows, First throws InvalidOperationException.
            var lastRow = chequeTurnover.OrderByDescending(x => x.TrsArticleCode).First();
            var firstRow = chequeTurnover.OrderBy(x => x.TrsArticleCode).First();
            from.Type = AssignorType.CashDesk;
            // A null cash desk code becomes 0.
            from.Code = lastRow.ToCashDeskCode.GetValueOrDefault();
            from.Name = lastRow.ToCashDeskName!;
            from.SubsidiaryCode = lastRow.ToSubsidiaryAccountCode;
            from.DetailCode = lastRow.ToDetailAccountCode!;
            from.CostCenterCode = lastRow.ToCostCenterAccountCode;
            from.ProjectCode = lastRow.ToProjectAccountCode;

            var to = new AssignorCommandDto();
            // Looked up again for each cheque, even though the code is the same for the whole
            // request.
            var cashDesk = await unitOfWork.CashDeskRepository.GetAsync(request.CashDeskCode);
            // Both sides use CashDesk type, so the document records a move between cash desks
            // under the CashCheque operation. Cost center and project on this side keep their DTO
            // defaults.
            to.Type = AssignorType.CashDesk;
            to.Code = request.CashDeskCode;
            to.Name = cashDesk.Name;
            to.SubsidiaryCode = cashDesk.CashSubsidiaryAccountCode;
            to.DetailCode = cashDesk.DetailAccountCode;

            // Amount, currency and rate come from the newest row. BaseCode is the maximum article
            // code, which is 12 in the example above.
            var items = new TreasuryDocumentItemCommandDto()
            {
                From = from,
                To = to,
                Amount = lastRow.Amount,
                TrsOperationType = TrsOperationType.CashCheque,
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


            // The per-document message and serial are collected in loop order. An exception ends
            // the loop and skips the lines below it.
            var result = await mediator.Send(command, cancellationToken);
            messages.Add(result.Message);
            serials.Add(result.Data);
        }

        // Follows all per-document messages. The log entry lists the requested cheque codes only.
        messages.Add(translate.GetValue("عملیات وصول چک به صندوق خزانه با موفقیت انجام شد"));


        //Log...
        await unitOfWork.TreasuryDocumentRepository.InsertLogAsync(translate.GetValue("عملیات وصول چک به صندوق خزانه") +" "+ translate.GetValue("کد چک")+":"+request.ChequeCodes.Join(","), "Ins", "");
        return new BaseCommandResponse<string>()
        {
            Data = serials.Join(","), // Join document serials with ,
            Message = messages.Join("<br />") // Join messages with <br />
        };
    }
    #endregion
}
