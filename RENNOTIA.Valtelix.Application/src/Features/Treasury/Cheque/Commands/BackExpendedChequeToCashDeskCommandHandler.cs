/*
 * Returns expended cheques, whose latest movement went to a correspondent, back to a treasury cash
 * desk. Handle resolves the correspondent detail-account group setting and the cash desk once.
 * Then, for each cheque code, it loads the incoming turnovers and builds one ChequeExpendedReturn
 * item from the latest row's correspondent to the cash desk. Each item is sent through MediatR as
 * a separate CreateTrsDocumentCommand. Every cheque contributes its document serial and two
 * messages. Afterwards one log entry with all cheque codes is written, and the serials and
 * messages come back as joined strings.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.CashDesk;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Cheque;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Document;
using RENNOTIA.Valtelix.Application.Features.Treasury.Document.Commands;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Enums;
using RENNOTIA.Valtelix.Domain.Enums.Treasury;
using MediatR;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Cheque.Commands
{
    /// <summary>
    /// Request for the handler below; unlike the bounced-return request it has no IsBounced flag,
    /// and Summary and Date go onto every created document.
    /// </summary>
    public class BackExpendedChequeToCashDeskCommand : IRequest<BaseCommandResponse<string>>
    {
        public long CashDeskCode { get; set; }
        public DateTime Date { get; set; }
        public IEnumerable<long> ChequeCodes { get; set; }
        public string? Summary { get; set; }
    }

    internal sealed class BackExpendedChequeToCashDeskCommandHandler : IRequestHandler<BackExpendedChequeToCashDeskCommand, BaseCommandResponse<string>>
    {
        private IUnitOfWorkContext _unitOfWorkContext;
        private IMediator _mediator;
        private ITranslate _translate;
        public BackExpendedChequeToCashDeskCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, IMediator mediator)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _translate = translate;
            _mediator = mediator;
        }

        public async Task<BaseCommandResponse<string>> Handle(BackExpendedChequeToCashDeskCommand request, CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

            var messages = new List<string>();
            var serials = new List<long>();

            // The group setting becomes a number with -1 as the fallback. It is checked against
            // the cash desk's cheque subsidiary account once for the whole batch.
            var correspondentDetailAccountGroupStr = await unitOfWork.KeyValueRepository.GetValueAsync(nameof(KeyValueHeaderName.LinkHesab), "Person_Group", "");
            var correspondentDetailAccountGroup = correspondentDetailAccountGroupStr.ToLong(-1);

            var cashDesk = await unitOfWork.CashDeskRepository.GetAsync(request.CashDeskCode);
            var hasLinkCorrespondent = await unitOfWork.SubsidiaryAccountRepository.HasLinkDetailAccountGroupAsync(correspondentDetailAccountGroup, cashDesk.ChequeSubsidiaryAccountCode);

            foreach (var code in request.ChequeCodes)
            {
                var turnovers = await unitOfWork.TreasuryDocumentRepository.GetChequeInTurnoverAsync(code);

                var fromAssignor = new AssignorCommandDto();
                // Rows are ordered by TrsArticleCode both ways. The highest is the latest
                // movement, whose receiving correspondent becomes the From side. The lowest is the
                // first movement, whose sending detail account may be restored. Empty turnovers
                // make First throw.
                var lastRow = turnovers.OrderByDescending(x => x.TrsArticleCode).First();
                var firstRow = turnovers.OrderBy(x => x.TrsArticleCode).First();
                fromAssignor.Type = AssignorType.Correspondent;
                fromAssignor.Code = lastRow.ToCorrespondentCode.GetValueOrDefault();
                fromAssignor.Name = lastRow.ToCorrespondentName;
                fromAssignor.SubsidiaryCode = lastRow.ToSubsidiaryAccountCode;
                fromAssignor.DetailCode = lastRow.ToDetailAccountCode;
                fromAssignor.CostCenterCode = lastRow.ToCostCenterAccountCode;
                fromAssignor.ProjectCode = lastRow.ToProjectAccountCode;

                var toAssignor = new AssignorCommandDto();
                toAssignor.Type = AssignorType.CashDesk;
                toAssignor.Code = request.CashDeskCode;
                toAssignor.Name = cashDesk!.Name;
                // Always the plain cheque subsidiary account; no bounced-cheque account is
                // considered in this handler.
                toAssignor.SubsidiaryCode = cashDesk.ChequeSubsidiaryAccountCode;
                // With a linked correspondent group, the detail account the cheque first came from
                // is used; otherwise the cash desk's own detail account is used.
                toAssignor.DetailCode = hasLinkCorrespondent ? firstRow.FromDetailAccountCode : cashDesk.DetailAccountCode;

                // BaseCode is the highest TrsArticleCode, the same row as lastRow, so the new item
                // refers to the latest movement; the cheque summary comes from the first row in
                // repository order.
                var returnItem = new TreasuryDocumentItemCommandDto()
                {
                    From = fromAssignor,
                    To = toAssignor,
                    Amount = lastRow.Amount,
                    TrsOperationType = TrsOperationType.ChequeExpendedReturn,
                    CurrencyTypeCode = lastRow.CurrencyTypeCode,
                    CurrencyRate = lastRow.CurrencyRate,
                    BaseCode = turnovers.Max(x => x.TrsArticleCode),
                    ChequeIn = new ChequeInCommandDto()
                    {
                        Code = code,
                        Number = lastRow.ChequeNumber!,
                        Date = lastRow.ChequeDate,
                        Type = (Enums.Treasury.ChequeType)lastRow.ChequeType,
                        CorrespondentCode = lastRow.FromCorrespondentCode,
                        Summary = turnovers.First().ChequeSummary!
                    }
                };

                var command = new CreateTrsDocumentCommand()
                {
                    Summary = request.Summary,
                    Date = request.Date,
                    Items = new[] { returnItem },
                    IssuerSystem = SystemModule.Cheque
                };

                // Documents are created one per cheque, in the order of ChequeCodes, and each
                // serial is appended in that same order.
                var result = await _mediator.Send(command, cancellationToken);

                messages.Add(result.Message);
                serials.Add(result.Data);
                // A second message is chosen per cheque: one text when the latest movement was
                // ChequeReplacedToAnotherMerchent, another for every other operation type. Two
                // cheques therefore yield four messages joined with <br />.
                messages.Add(lastRow.TrsOperationType == (long)TrsOperationType.ChequeReplacedToAnotherMerchent
                       ? _translate.GetValue("عملیات برگشت چک استرداد شده به صندوق خزانه با موفقیت انجام شد")
                       : _translate.GetValue("عملیات برگشت چک خرج شده به صندوق خزانه با موفقیت انجام شد"));
            }

            await unitOfWork.TreasuryDocumentRepository.InsertLogAsync(_translate.GetValue("عملیات برگشت چک خرج شده به صندوق خزانه") + " " + _translate.GetValue("کد چک") + ":" + request.ChequeCodes.Join(","), "Ins");

            return new BaseCommandResponse<string>() { Data = serials.Join(","), Message = messages.Join("<br />") };
        }
    }
}
