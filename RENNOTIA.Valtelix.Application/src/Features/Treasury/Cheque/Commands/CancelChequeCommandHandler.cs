/*
 * Cancels outgoing cheques by posting, for each cheque code, a new treasury document that moves
 * the cheque amount from its current holder back to the bank account it was drawn on. Handle reads
 * the cheque's turnover rows from the repository, orders them by article code, and uses the newest
 * row for the source side and the oldest row for the bank side and cheque details. Each document
 * is created by sending a CreateTrsDocumentCommand through the mediator. The messages and serials
 * returned are collected, and one log entry is written after the loop.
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

internal sealed class CancelChequeCommandHandler : IRequestHandler<CancelChequeCommand, BaseCommandResponse<string>>
{
    #region Constructor  
    /// <summary>
    /// A unit of work is requested from this context at the start of each Handle call, and that one
    /// instance serves every repository call in the call.
    /// </summary>
    private IUnitOfWorkContext unitOfWorkContext;
    private readonly ITranslate translate;
    private readonly IMediator mediator;

    public CancelChequeCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, IMediator mediator)
    {
        this.unitOfWorkContext = unitOfWorkContext;
        this.translate = translate;
        this.mediator = mediator;
    }
    #endregion

    #region Method  
    public async Task<BaseCommandResponse<string>> Handle(CancelChequeCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();
        List<string> messages = [];
        List<long> serials = [];
        // Each code yields its own document, so N codes send N commands. With an empty list the
        // loop is skipped, and the response still carries the success message and a log entry.
        foreach (var code in request.ChequeCodes)
        {
            var turnovers = await unitOfWork.TreasuryDocumentRepository.GetChequeOutTurnoverAsync(code);
            var from = new AssignorCommandDto();
            // First throws InvalidOperationException if the repository returns no rows for the
            // code. For article codes 10, 14 and 20, lastRow is the row with 20.
            var lastRow = turnovers.OrderByDescending(x => x.TrsArticleCode).First();


            // If the request supplies a subsidiary account, the amount is taken from that account.
            // Otherwise it is taken from the correspondent recorded on the cheque's newest
            // turnover row.
            if (request.SubsidiaryAccountCode.HasValue)
            {
                from.Type = AssignorType.Account;
                from.SubsidiaryCode = request.SubsidiaryAccountCode.Value;
                from.DetailCode = request.DetailAccountCode;
                from.CostCenterCode = request.CostCenterAccountCode;
                from.ProjectCode = request.ProjectAccountCode;
            }
            else
            {
                from.Type = AssignorType.Correspondent;
                // A missing correspondent code becomes 0, not null.
                from.Code = lastRow.ToCorrespondentCode.GetValueOrDefault();
                from.Name = lastRow.ToCorrespondentName!;
                from.SubsidiaryCode = lastRow.ToSubsidiaryAccountCode;
                from.DetailCode = lastRow.ToDetailAccountCode!;
                from.CostCenterCode = lastRow.ToCostCenterAccountCode;
                from.ProjectCode = lastRow.ToProjectAccountCode;
            }

            var to = new AssignorCommandDto();
            // The oldest row records the bank account the cheque was first issued from, so it
            // becomes the receiving side. For codes 10, 14 and 20 this is the row with 10.
            var firstRow = turnovers.OrderBy(x => x.TrsArticleCode).First();
            to.Type = AssignorType.Banking;
            to.Code = firstRow.FromBankAccountCode.GetValueOrDefault();
            to.Name = firstRow.FromBankAccountName!;
            to.SubsidiaryCode = firstRow.FromSubsidiaryAccountCode;
            to.DetailCode = firstRow.FromDetailAccountCode!;
            to.CostCenterCode = firstRow.FromCostCenterAccountCode;
            to.ProjectCode = firstRow.FromProjectAccountCode;



            // Amount, currency and cheque details come from the oldest row. BaseCode is the
            // highest article code (20 in the example), which links the new document to the latest
            // turnover.
            var items = new TreasuryDocumentItemCommandDto()
            {
                From = from,
                To = to,
                Amount = firstRow.Amount,
                TrsOperationType = TrsOperationType.ChequeLost,
                CurrencyTypeCode = firstRow.CurrencyTypeCode,
                CurrencyRate = firstRow.CurrencyRate,
                BaseCode = turnovers.Max(x => x.TrsArticleCode),
                ChequeOut = new ChequeOutCommandDto()
                {
                    Code = code,
                    Number = firstRow.ChequeNumber!,
                    Date = firstRow.ChequeDate,
                    Type = (ChequeType)firstRow.ChequeType!,
                    ChequeBookCode = firstRow.ChequeBookCode!.Value,
                    CorrespondentCode = firstRow.ToCorrespondentCode,
                    Summary = turnovers.First().ChequeSummary,


                }
            };


            var command = new CreateTrsDocumentCommand()
            {
                Summary = request.Summary,
                Date = request.Date,
                Items = [items],
                IssuerSystem = SystemModule.Treasury
            };


            // The response's Message and Data (a document serial) are kept in cheque-code order.
            // An exception here ends the loop, and the success message and log entry below are
            // skipped.
            var result = await mediator.Send(command, cancellationToken);
            messages.Add(result.Message);
            serials.Add(result.Data);
        }
    
        // Added last, so the translated success text follows every per-document message. The log
        // entry after it lists the requested cheque codes, not the created serials.
        messages.Add(translate.GetValue("عملیات ابطال چک پرداختی با موفقیت انجام شد"));


        //Log...
        await unitOfWork.TreasuryDocumentRepository.InsertLogAsync(translate.GetValue("عملیات ابطال چک پرداختی")+" "+ translate.GetValue("کد چک")+":"+request.ChequeCodes.Join(","), "Ins", "");
        return new BaseCommandResponse<string>()
        {
            Data = serials.Join(","), // Join document serials with ,
            Message = messages.Join("<br />") // Join messages with <br />
        };
    }
    #endregion
}
