/*
 * Refunds paid cheques, with the From and To sides arranged the opposite way to the
 * received-cheque refund. For each cheque code it loads the cheque-out turnover. The From side is
 * either the request's subsidiary account or the correspondent in the latest movement, and the To
 * side is the bank account named in the earliest movement. Each cheque becomes one
 * CreateTrsDocumentCommand with operation type OutChequeRefund, sent through the mediator, and its
 * message and serial are gathered in request order. After the loop the handler adds a success
 * message, inserts one log row for all codes and returns the serials and messages joined.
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

internal sealed class RefundPaidChequeCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, IMediator mediator)
    : IRequestHandler<RefundPaidChequeCommand, BaseCommandResponse<string>>
{
    public async Task<BaseCommandResponse<string>> Handle(RefundPaidChequeCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        var messages = new List<string>();
        var serials = new List<long>();

        // Cheques are handled one after another, each creating a separate document. An exception
        // on one code stops the remaining codes and skips the log insert below.
        foreach (var code in request.ChequeCodes)
        {
            //get cheque turnovers
            var chequeTurnover = await unitOfWork.TreasuryDocumentRepository.GetChequeOutTurnoverAsync(code);

            //Make Cheque From To
            var chequeFrom = new AssignorCommandDto();
            // Despite its name, this is the latest cheque-out row, the one with the highest
            // TrsArticleCode. With rows 3, 6 and 10 it is 10. First throws on an empty turnover.
            var chequeInTurnoverLastRecord = chequeTurnover.OrderByDescending(x => x.TrsArticleCode).First();
            // A supplied subsidiary account replaces the correspondent as the source. Otherwise
            // the cheque is taken back from the correspondent the latest movement sent it to.
            if (request.SubsidiaryAccountCode != null)
            {
                chequeFrom.Type = AssignorType.Subsidiary;
                chequeFrom.SubsidiaryCode = request.SubsidiaryAccountCode.Value;
                chequeFrom.DetailCode = request.DetailAccountCode;
                chequeFrom.CostCenterCode = request.CostCenterAccountCode;
                chequeFrom.ProjectCode = request.ProjectAccountCode;
            }
            else
            {
                chequeFrom.Type = AssignorType.Correspondent;
                // Throws InvalidOperationException when the latest row has no correspondent and no
                // subsidiary account was supplied.
                chequeFrom.Code = chequeInTurnoverLastRecord.ToCorrespondentCode!.Value;
                chequeFrom.Name = chequeInTurnoverLastRecord.ToCorrespondentName;
                chequeFrom.SubsidiaryCode = chequeInTurnoverLastRecord.ToSubsidiaryAccountCode;
                chequeFrom.DetailCode = chequeInTurnoverLastRecord.ToDetailAccountCode;
                chequeFrom.CostCenterCode = chequeInTurnoverLastRecord.ToCostCenterAccountCode;
                chequeFrom.ProjectCode = chequeInTurnoverLastRecord.ToProjectAccountCode;
            }

            var chequeTo = new AssignorCommandDto();
            // The earliest row, 3 in the example, holds the issuing bank account, the amount, the
            // currency and the cheque number.
            var chequeInTurnoverFirstRecord = chequeTurnover.OrderBy(x => x.TrsArticleCode).First();
            chequeTo.Type = AssignorType.Bank;
            // A missing bank account code becomes 0 through GetValueOrDefault instead of throwing.
            chequeTo.Code = chequeInTurnoverFirstRecord.FromBankAccountCode.GetValueOrDefault();
            chequeTo.Name = chequeInTurnoverFirstRecord.FromBankAccountName;
            chequeTo.SubsidiaryCode = chequeInTurnoverFirstRecord.FromSubsidiaryAccountCode;
            chequeTo.DetailCode = chequeInTurnoverFirstRecord.FromDetailAccountCode;
            chequeTo.CostCenterCode = chequeInTurnoverFirstRecord.FromCostCenterAccountCode;
            chequeTo.ProjectCode = chequeInTurnoverFirstRecord.FromProjectAccountCode;

            var tid = new TreasuryDocumentItemCommandDto
            {
                From = chequeFrom,
                To = chequeTo,
                Amount = chequeInTurnoverFirstRecord.Amount,
                TrsOperationType = TrsOperationType.OutChequeRefund, //برگشت چک پرداختنی از مرجوع شدگان
                CurrencyTypeCode = chequeInTurnoverFirstRecord.CurrencyTypeCode,
                CurrencyRate = chequeInTurnoverFirstRecord.CurrencyRate,
                BaseCode = chequeTurnover.Max(x => x.TrsArticleCode),
                ChequeOut = new ChequeOutCommandDto
                {
                    Code = code,
                    Number = chequeInTurnoverFirstRecord.ChequeNumber!,
                    Date = chequeInTurnoverFirstRecord.ChequeDate,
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
            // Message and Data are appended in ChequeCodes order, so each serial's position
            // matches its cheque code.
            var response = await mediator.Send(command, cancellationToken);

            messages.Add(response.Message);
            serials.Add(response.Data);
        }

        messages.Add(translate.GetValue("عملیات استرداد چک با موفقیت انجام شد"));

        // One log entry covers the whole batch and names every requested code in a single
        // comma-separated list.
        await unitOfWork.TreasuryDocumentRepository.InsertLogAsync(translate.GetValue("عملیات استرداد چک پرداختی") + " " +
                                                                   translate.GetValue("کد چک") + ":" + request.ChequeCodes.Join(","), "Ins");
        // With serials 201 and 202, Data is "201,202". Message ends with the success text after
        // the per-document messages.
        return new BaseCommandResponse<string>
        {
            Data = serials.Join(","),
            Message = messages.Join("<br />")
        };
    }
}
