/*
 * Returns received cheques from the bank account they last moved to back to a cash desk, creating
 * one treasury document per cheque through the mediator. Setup runs once for the whole request: a
 * key-value setting picks a detail-account group, the cash desk is loaded, and a check decides
 * whether the desk's cheque subsidiary account is linked to that group. For each cheque, its
 * latest incoming turnover row supplies the source account, amount, currency and cheque details.
 * The serials and messages from all created documents are joined into one response, and a single
 * log entry is written after the loop.
 */
namespace RENNOTIA.Valtelix.Application.Features.Treasury.Cheque.Commands
{
    internal sealed class BackChequeToCashDeskCommandHandler : IRequestHandler<BackChequeToCashDeskCommand, BaseCommandResponse<string>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly ITranslate _translate;
        private readonly IMediator _mediator;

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
            // The setting value is converted with ToLong, passing -1, and the result is the
            // account group used in the link check below.
            var persionGroupCode = await unitOfWork.KeyValueRepository.GetValueAsync("LinkHesab", "Person_Group");
            var correspondentDetailAccountGroup = persionGroupCode.ToLong(-1);
            var cashDesk = await unitOfWork.CashDeskRepository.GetAsync(request.CashDeskCode);
            // This check is computed once and applies to every cheque: it decides whether the
            // destination keeps the source detail account or uses the desk's own.
            var hasLinkCorrespondent = await unitOfWork.SubsidiaryAccountRepository.HasLinkDetailAccountGroupAsync(correspondentDetailAccountGroup,cashDesk.ChequeSubsidiaryAccountCode);

            foreach (var code in request.ChequeCodes)
            {
                var inTrsChequeTurnovers = await unitOfWork.TreasuryDocumentRepository.GetChequeInTurnoverAsync(code);
               
                // The row with the highest TrsArticleCode counts as the cheque's current position.
                // For example, rows with codes 5, 9 and 7 pick 9. First throws
                // InvalidOperationException when a code has no incoming rows, so that code and any
                // later codes are not processed.
                var lastInTrsCheque = inTrsChequeTurnovers.OrderByDescending(x => x.TrsArticleCode).First();
                // The source is the bank account the cheque last moved to, read from the To side
                // of that latest row.
                var fromAssignorCommandDto = new AssignorCommandDto()
                {
                    Type = AssignorType.BankAccountBalance,
                    Code = lastInTrsCheque.ToBankAccountCode.GetValueOrDefault(),
                    Name = lastInTrsCheque.ToBankAccountName,
                    SubsidiaryCode = lastInTrsCheque.ToSubsidiaryAccountCode,
                    DetailCode = lastInTrsCheque.ToDetailAccountCode,
                    CostCenterCode = lastInTrsCheque.ToCostCenterAccountCode,
                    ProjectCode = lastInTrsCheque.ToProjectAccountCode
                };

                // The destination uses the desk's bounced-cheque subsidiary account whenever one
                // is set, whatever IsBounced says, and otherwise the desk's cheque subsidiary
                // account. When the link check passed, the source detail code carries over;
                // otherwise the desk's detail account is used.
                var toAssignorCommandDto = new AssignorCommandDto()
                {
                    Type = AssignorType.CashDeskBalance,
                    Code = request.CashDeskCode,
                    Name = cashDesk.Name,
                    SubsidiaryCode = cashDesk.BouncedChequeSubsidiaryAccountCode?? cashDesk.ChequeSubsidiaryAccountCode, //مانده مبالغ چک های برگشتی صندوق
                    DetailCode = hasLinkCorrespondent? fromAssignorCommandDto.DetailCode : cashDesk.DetailAccountCode,
                };

                // BaseCode is the maximum article code, so it equals the TrsArticleCode of the row
                // chosen above. The cheque summary instead comes from the first row in repository
                // order, not from the latest row.
                var item = new TreasuryDocumentItemCommandDto()
                {
                    From = fromAssignorCommandDto,
                    To = toAssignorCommandDto,
                    Amount = lastInTrsCheque.Amount,
                    TrsOperationType = TrsOperationType.ChequeInReturned,
                    CurrencyTypeCode = lastInTrsCheque.CurrencyTypeCode,
                    CurrencyRate = lastInTrsCheque.CurrencyRate,
                    BaseCode = inTrsChequeTurnovers.Max(x => x.TrsArticleCode),
                    ChequeIn = new ChequeInCommandDto
                    {
                        Code = code,
                        Number = lastInTrsCheque.ChequeNumber,
                        Date = lastInTrsCheque.ChequeDate,
                        Type = (Enums.Treasury.ChequeType)lastInTrsCheque.ChequeType!,
                        CorrespondentCode = lastInTrsCheque.FromCorrespondentCode,
                        IsBounced = request.IsBounced,
                        Summary = inTrsChequeTurnovers.First().ChequeSummary
                    }
                 
                };

                var trsDocCommand = new CreateTrsDocumentCommand()
                {
                    Summary = request.Summary,
                    Date = request.Date,
                    Items = new[] { item },
                    IssuerSystem = SystemModule.ValtelixHesabdari
                };

                // Each cheque goes out as its own document. result.Data is the created serial, and
                // it is collected for the response.
                var result = await _mediator.Send(trsDocCommand, cancellationToken);
                messages.Add(result.Message);
                serials.Add(result.Data);
            }

            // The success text is appended after all per-cheque messages, so it comes last in the
            // joined output.
            messages.Add(_translate.GetValue("عملیات برگشت چک به صندوق خزانه با موفقیت انجام شد"));

            // One log entry covers the whole request and lists every requested cheque code,
            // comma-joined.
            await unitOfWork.TreasuryDocumentRepository.InsertLogAsync(_translate.GetValue("عملیات برگشت چک به صندوق خزانه") + " " + _translate.GetValue("کد چک") + ":" + request.ChequeCodes.Join(","), "Ins");

            // Data holds the serials comma-joined, for example "1201,1202". Messages are joined
            // with an HTML line break.
            return new()
            {
                Data = serials.Join(","),
                Message = messages.Join("<br />")
            };
        }
    }
}
