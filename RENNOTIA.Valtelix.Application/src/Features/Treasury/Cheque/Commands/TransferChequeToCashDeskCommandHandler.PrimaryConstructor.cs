/*
 * Moves received cheques into a chosen cash desk. Before the loop it loads the target cash desk
 * once. It also checks once whether that desk's cheque subsidiary account is linked to a
 * detail-account group read from key-value settings, and both results are shared by every cheque.
 * For each cheque code, the latest cheque-in movement gives the source cash desk. A transfer item
 * to the target desk is built and sent as a CreateTrsDocumentCommand through the mediator, and
 * each message and serial is collected. A success message, one log row for all codes and the
 * joined results follow.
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

internal sealed class TransferChequeToCashDeskCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, IMediator mediator)
    : IRequestHandler<TransferChequeToCashDeskCommand, BaseCommandResponse<string>>
{
    public async Task<BaseCommandResponse<string>> Handle(TransferChequeToCashDeskCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        var messages = new List<string>();
        var serials = new List<long>();

        // Read once per request rather than per cheque, because the target desk and its link check
        // are the same for every code.
        var correspondentDetailAccountGroup = (await unitOfWork.KeyValueRepository.GetValueAsync("LinkHesab", "Person_Group"))
            .ToLong(-1);

        // The cash desk is resolved once. Its name, cheque subsidiary account and detail account
        // are reused for every item.
        var cashDesk = await unitOfWork.CashDeskRepository.GetAsync(request.CashDeskCode);
        var hasLinkCorrespondent = await unitOfWork.SubsidiaryAccountRepository.HasLinkDetailAccountGroupAsync(
            correspondentDetailAccountGroup, cashDesk.ChequeSubsidiaryAccountCode);

        foreach (var code in request.ChequeCodes)
        {
            //get cheque turnovers
            var chequeTurnover = await unitOfWork.TreasuryDocumentRepository.GetChequeInTurnoverAsync(code);

            //Make Cheque From To
            var chequeFrom = new AssignorCommandDto();
            // The latest row, with the highest TrsArticleCode, supplies the source desk and also
            // the amount, currency and cheque details. With rows 4 and 8 it is 8. First throws on
            // an empty turnover.
            var chequeInTurnoverLastRecord = chequeTurnover.OrderByDescending(x => x.TrsArticleCode).First();
            chequeFrom.Type = AssignorType.CashDesk;
            // GetValueOrDefault gives 0 when the latest row has no cash desk, instead of throwing.
            chequeFrom.Code = chequeInTurnoverLastRecord.ToCashDeskCode.GetValueOrDefault();
            chequeFrom.Name = chequeInTurnoverLastRecord.ToCashDeskName;
            chequeFrom.SubsidiaryCode = chequeInTurnoverLastRecord.ToSubsidiaryAccountCode;
            chequeFrom.DetailCode = chequeInTurnoverLastRecord.ToDetailAccountCode;
            chequeFrom.CostCenterCode = chequeInTurnoverLastRecord.ToCostCenterAccountCode;
            chequeFrom.ProjectCode = chequeInTurnoverLastRecord.ToProjectAccountCode;

            var chequeTo = new AssignorCommandDto();
            chequeTo.Type = AssignorType.CashDesk;
            chequeTo.Code = request.CashDeskCode;
            chequeTo.Name = cashDesk.Name;
            chequeTo.SubsidiaryCode = cashDesk.ChequeSubsidiaryAccountCode;
            // When the target's cheque subsidiary account is linked to the group, the detail code
            // follows the cheque from the source desk. Otherwise the target desk's own detail
            // account is used. Cost-center and project codes are not set on this side.
            chequeTo.DetailCode = hasLinkCorrespondent ? chequeFrom.DetailCode : cashDesk.DetailAccountCode;

            var tid = new TreasuryDocumentItemCommandDto
            {
                From = chequeFrom,
                To = chequeTo,
                Amount = chequeInTurnoverLastRecord.Amount,
                TrsOperationType = TrsOperationType.ChequeTransferredToCashDesk, //عملیات انتقال چک به صندوق خزانه داری
                CurrencyTypeCode = chequeInTurnoverLastRecord.CurrencyTypeCode,
                CurrencyRate = chequeInTurnoverLastRecord.CurrencyRate,
                BaseCode = chequeTurnover.Max(x => x.TrsArticleCode),
                ChequeIn = new ChequeInCommandDto
                {
                    Code = code,
                    Number = chequeInTurnoverLastRecord.ChequeNumber!,
                    Date = chequeInTurnoverLastRecord.ChequeDate,
                    Type = (Application.Enums.Treasury.ChequeType)chequeInTurnoverLastRecord.ChequeType,
                    CorrespondentCode = chequeInTurnoverLastRecord.FromCorrespondentCode,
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
            // Each document is sent separately. An exception here stops later codes and skips the
            // log insert below.
            var response = await mediator.Send(command, cancellationToken);

            messages.Add(response.Message);
            serials.Add(response.Data);
        }

        messages.Add(translate.GetValue("عملیات انتقال چک به صندوق خزانه با موفقیت انجام شد"));

        // One log row for the batch lists all requested codes.
        await unitOfWork.TreasuryDocumentRepository.InsertLogAsync(translate.GetValue("عملیات انتقال چک به صندوق خزانه") + " " +
                                                                   translate.GetValue("کد چک") + ":" + request.ChequeCodes.Join(","), "Ins");
        // Serials are comma-joined in request order, and messages are joined with HTML line
        // breaks, with the success text last.
        return new BaseCommandResponse<string>
        {
            Data = serials.Join(","),
            Message = messages.Join("<br />")
        };
    }
}
