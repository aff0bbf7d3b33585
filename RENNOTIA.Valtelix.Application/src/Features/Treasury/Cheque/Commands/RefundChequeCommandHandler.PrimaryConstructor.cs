/*
 * Refunds received cheques. For each cheque code it loads the cheque-in turnover and builds one
 * treasury document item. The item takes the cheque from the cash desk named by the latest
 * movement and gives it either to a subsidiary account supplied in the request or back to the
 * correspondent in the earliest movement. The item is sent as a CreateTrsDocumentCommand through
 * the mediator, one document per cheque, in request order, and each document's message and serial
 * are collected. After the loop the handler adds a success message, inserts one log row listing
 * every code and returns the joined serials and messages. With no codes, no document is created,
 * but the success message and the log row are still produced.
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

internal sealed class RefundChequeCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, IMediator mediator)
    : IRequestHandler<RefundChequeCommand, BaseCommandResponse<string>>
{
    public async Task<BaseCommandResponse<string>> Handle(RefundChequeCommand request, CancellationToken cancellationToken)
    {
        // The unit of work is fetched once and shared by every cheque iteration and by the final
        // log insert.
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        var messages = new List<string>();
        var serials = new List<long>();

        // Cheques are handled strictly one after another. An exception on one code stops the
        // remaining codes and skips the log insert, after earlier cheques have already been sent
        // to the mediator.
        foreach (var code in request.ChequeCodes)
        {
            //get cheque turnovers
            var chequeTurnover = await unitOfWork.TreasuryDocumentRepository.GetChequeInTurnoverAsync(code);

            //Make Cheque From To
            var chequeFrom = new AssignorCommandDto();
            // The highest TrsArticleCode row is the latest movement, so its To side names where
            // the cheque is now. With rows 5, 9 and 12 this picks 12. First throws if the turnover
            // is empty.
            var chequeInTurnoverLastRecord = chequeTurnover.OrderByDescending(x => x.TrsArticleCode).First();
            chequeFrom.Type = AssignorType.CashDesk;
            // The null-forgiving Value throws InvalidOperationException when the latest row has no
            // cash desk code.
            chequeFrom.Code = chequeInTurnoverLastRecord.ToCashDeskCode!.Value;
            chequeFrom.Name = chequeInTurnoverLastRecord.ToCashDeskName;
            chequeFrom.SubsidiaryCode = chequeInTurnoverLastRecord.ToSubsidiaryAccountCode;
            chequeFrom.DetailCode = chequeInTurnoverLastRecord.ToDetailAccountCode;
            chequeFrom.CostCenterCode = chequeInTurnoverLastRecord.ToCostCenterAccountCode;
            chequeFrom.ProjectCode = chequeInTurnoverLastRecord.ToProjectAccountCode;
            // The lowest TrsArticleCode row is the earliest movement, 5 in the example. It
            // supplies the amount, the currency, the cheque details and the original
            // correspondent.
            var chequeInTurnoverFirstRecord = chequeTurnover.OrderBy(x => x.TrsArticleCode).First();
            var chequeTo = new AssignorCommandDto();
            // Only SubsidiaryAccountCode decides the branch. The detail, cost-center and project
            // codes are copied from the request as given, nulls included.
            if (request.SubsidiaryAccountCode != null)
            {
                chequeTo.Type = AssignorType.Subsidiary;
                chequeTo.SubsidiaryCode = request.SubsidiaryAccountCode.Value;
                chequeTo.DetailCode = request.DetailAccountCode;
                chequeTo.CostCenterCode = request.CostCenterAccountCode;
                chequeTo.ProjectCode = request.ProjectAccountCode;
            }
            else
            {
                chequeTo.Type = AssignorType.Correspondent;
                // GetValueOrDefault yields 0 when the earliest row has no correspondent code,
                // instead of throwing.
                chequeTo.Code = chequeInTurnoverFirstRecord.FromCorrespondentCode.GetValueOrDefault();
                chequeTo.Name = chequeInTurnoverFirstRecord.FromCorrespondentName;
                chequeTo.SubsidiaryCode = chequeInTurnoverFirstRecord.FromSubsidiaryAccountCode;
                chequeTo.DetailCode = chequeInTurnoverFirstRecord.FromDetailAccountCode;
                chequeTo.CostCenterCode = chequeInTurnoverFirstRecord.FromCostCenterAccountCode;
                chequeTo.ProjectCode = chequeInTurnoverFirstRecord.FromProjectAccountCode;
            }

            var tid = new TreasuryDocumentItemCommandDto
            {
                From = chequeFrom,
                To = chequeTo,
                Amount = chequeInTurnoverFirstRecord.Amount,
                TrsOperationType = TrsOperationType.ChequeRefund, //عملیات استرداد چک
                CurrencyTypeCode = chequeInTurnoverFirstRecord.CurrencyTypeCode,
                CurrencyRate = chequeInTurnoverFirstRecord.CurrencyRate,
                BaseCode = chequeTurnover.Max(x => x.TrsArticleCode),
                ChequeIn = new ChequeInCommandDto
                {
                    Code = code,
                    Number = chequeInTurnoverFirstRecord.ChequeNumber!,
                    Date = chequeInTurnoverFirstRecord.ChequeDate,
                    Type = (Application.Enums.Treasury.ChequeType)chequeInTurnoverFirstRecord.ChequeType,
                    CorrespondentCode = chequeInTurnoverFirstRecord.FromCorrespondentCode,
                    Summary = chequeTurnover.First().ChequeSummary
                }
            };

            var command = new CreateTrsDocumentCommand()
            {
                Summary = request.Summary,
                Date = request.Date,
                Items = [tid],
                IssuerSystem = Domain.Enums.SystemModule.Chequebook
            };
            // The response's Message and Data are appended in ChequeCodes order, so each serial
            // sits at the same position as its code.
            var response = await mediator.Send(command, cancellationToken);

            messages.Add(response.Message);
            serials.Add(response.Data);
        }

        messages.Add(translate.GetValue("عملیات استرداد چک با موفقیت انجام شد"));

        // One log row covers the whole batch and lists every requested code, comma-separated.
        await unitOfWork.TreasuryDocumentRepository.InsertLogAsync(translate.GetValue("عملیات استرداد چک دریافتی") + " " +
                                                                   translate.GetValue("کد چک") + ":" + request.ChequeCodes.Join(","), "Ins");
        // With documents 101 and 102, Data is "101,102". Message holds each document message and
        // then the success text, separated by HTML line breaks.
        return new BaseCommandResponse<string>
        {
            Data = serials.Join(","),
            Message = messages.Join("<br />")
        };
    }
}
