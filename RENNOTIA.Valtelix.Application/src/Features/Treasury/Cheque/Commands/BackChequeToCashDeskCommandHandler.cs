/*
 * Returns a batch of cheques to a treasury cash desk by reversing each cheque's latest movement.
 * Handle reads the correspondent detail-account group setting and the target cash desk once. Then,
 * for each cheque code, it loads the cheque's incoming turnover rows and builds one item that
 * moves the cheque from the bank account of the latest row to the cash desk. Each item is sent
 * through MediatR as its own CreateTrsDocumentCommand. The created document serials and messages
 * are collected in order, one log entry naming all cheque codes is written, and both lists are
 * returned as joined strings.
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
    /// Request for the handler below; Summary and Date are copied onto every document it creates,
    /// and IsBounced is passed through unchanged to each cheque item.
    /// </summary>
    public class BackChequeToCashDeskCommand : IRequest<BaseCommandResponse<string>>
    {
        public string? Summary { get; set; }
        public DateTime Date { get; set; }
        public IEnumerable<long> ChequeCodes { get; set; }
        public long CashDeskCode { get; set; }
        public bool IsBounced { get; set; }
    }

    internal sealed class BackChequeToCashDeskCommandHandler : IRequestHandler<BackChequeToCashDeskCommand, BaseCommandResponse<string>>
    {
        private IUnitOfWorkContext _unitOfWorkContext;
        private IMediator _mediator;
        private ITranslate _translate;
        public BackChequeToCashDeskCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, IMediator mediator)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _translate = translate;
            _mediator = mediator;
        }

        public async Task<BaseCommandResponse<string>> Handle(BackChequeToCashDeskCommand request, CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

            var messages = new List<string>();
            var serials = new List<long>();

            // The setting text is turned into a number with -1 as the fallback value, and that
            // number is what the link check below receives.
            var correspondentDetailAccountGroupStr = await unitOfWork.KeyValueRepository.GetValueAsync(nameof(KeyValueHeaderName.LinkHesab), "Person_Group", "");
            var correspondentDetailAccountGroup = correspondentDetailAccountGroupStr.ToLong(-1);

            var cashDesk = await unitOfWork.CashDeskRepository.GetAsync(request.CashDeskCode);
            // Checked once against the cash desk's cheque subsidiary account and reused for every
            // cheque to decide which detail account the cash-desk side gets.
            var hasLinkCorrespondent = await unitOfWork.SubsidiaryAccountRepository.HasLinkDetailAccountGroupAsync(correspondentDetailAccountGroup, cashDesk.ChequeSubsidiaryAccountCode);

            foreach (var code in request.ChequeCodes)
            {
                var turnovers = await unitOfWork.TreasuryDocumentRepository.GetChequeInTurnoverAsync(code);

                var fromAssignor = new AssignorCommandDto();
                // The row with the highest TrsArticleCode is the cheque's latest movement; its To
                // side is where the cheque sits now, so it becomes the From side here. A cheque
                // with no turnover rows makes First throw.
                var lastRow = turnovers.OrderByDescending(x => x.TrsArticleCode).First();
                fromAssignor.Type = AssignorType.BankAccount;
                fromAssignor.Code = lastRow.ToBankAccountCode.GetValueOrDefault();
                fromAssignor.Name = lastRow.ToBankAccountName;
                fromAssignor.SubsidiaryCode = lastRow.ToSubsidiaryAccountCode;
                fromAssignor.DetailCode = lastRow.ToDetailAccountCode;
                fromAssignor.CostCenterCode = lastRow.ToCostCenterAccountCode;
                fromAssignor.ProjectCode = lastRow.ToProjectAccountCode;

                var toAssignor = new AssignorCommandDto();
                toAssignor.Type = AssignorType.CashDesk;
                toAssignor.Code = request.CashDeskCode;
                toAssignor.Name = cashDesk!.Name;
                // Uses the cash desk's bounced-cheque subsidiary account when it has one,
                // otherwise the ordinary cheque subsidiary account.
                toAssignor.SubsidiaryCode = cashDesk.BouncedChequeSubsidiaryAccountCode ?? cashDesk.ChequeSubsidiaryAccountCode;
                // When the subsidiary account is linked to the correspondent group, the bank
                // side's detail account is kept; otherwise the cash desk's own detail account is
                // used.
                toAssignor.DetailCode = hasLinkCorrespondent ? fromAssignor.DetailCode : cashDesk.DetailAccountCode;

                // BaseCode equals lastRow's TrsArticleCode, which ties the new item to the latest
                // movement; the cheque summary instead comes from the first row in repository
                // order, which is not sorted here.
                var returnItem = new TreasuryDocumentItemCommandDto()
                {
                    From = fromAssignor,
                    To = toAssignor,
                    Amount = lastRow.Amount,
                    TrsOperationType = TrsOperationType.ChequeReturnToBankAccount,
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
                        IsBounced = request.IsBounced,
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

                // Each cheque gets a separate document, and the documents are sent one after
                // another. For codes 5 and 9 two documents are created, and if their serials are
                // 101 and 102, Data becomes "101,102".
                var result = await _mediator.Send(command, cancellationToken);

                messages.Add(result.Message);
                serials.Add(result.Data);
            }
            // This closing message is added only once, after all per-document messages, so the
            // response lists each document's message first.
            messages.Add(_translate.GetValue("عملیات برگشت چک به صندوق خزانه با موفقیت انجام شد"));

            await unitOfWork.TreasuryDocumentRepository.InsertLogAsync(_translate.GetValue("عملیات برگشت چک به صندوق خزانه") + " " + _translate.GetValue("کد چک") + ":" + request.ChequeCodes.Join(","), "Ins");

            return new BaseCommandResponse<string>() { Data = serials.Join(","), Message = messages.Join("<br />") };
        }
    }
}
