/*
 * Returns spent cheques to a treasury cash desk, creating one treasury document per cheque. For
 * each code it reads the cheque's movement history and builds one ChequeOutReturned item, from the
 * person who last received the cheque to the cash desk's cheque account. That item is sent as
 * CreateTrsDocumentCommand through MediatR. The created serials and the messages are joined into
 * the response, and a single log entry covers the whole batch.
 */
namespace RENNOTIA.Valtelix.Application.Features.Treasury.Cheque.Commands;

internal sealed class BackExpendedChequeToCashDeskCommandHandler : IRequestHandler<BackExpendedChequeToCashDeskCommand, BaseCommandResponse<string>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;
    private readonly IMediator _mediator;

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
        
        // The person group code is read from the key values; -1 is given to ToLong as the
        // fallback.
        var persionGroupCode = await unitOfWork.KeyValueRepository.GetValueAsync("LinkHesab", "Person_Group");
        var correspondentDetailAccountGroup = persionGroupCode.ToLong(-1);
        // The cash desk must exist, since its cheque account is used below without a null check.
        var cashDesk = await unitOfWork.CashDeskRepository.GetAsync(request.CashDeskCode);
        // Decided once for all cheques: whether the cash desk's cheque subsidiary account links to
        // the person group. This choice picks the detail account of every returned cheque below.
        var hasLinkCorrespondent = await unitOfWork.SubsidiaryAccountRepository.HasLinkDetailAccountGroupAsync(correspondentDetailAccountGroup,cashDesk.ChequeSubsidiaryAccountCode);

        foreach (var code in request.ChequeCodes)
        {
            // Each code needs at least one movement, since First below throws
            // InvalidOperationException on an empty sequence.
            var inTrsChequeTurnovers = await unitOfWork.TreasuryDocumentRepository.GetChequeInTurnoverAsync(code);

            // The latest movement names the person the cheque was last given to. The earliest
            // movement names the original giver, whose detail account can be reused below.
            var lastInTrsCheque = inTrsChequeTurnovers.OrderByDescending(x => x.TrsArticleCode).First();
            var firstInTrsCheque = inTrsChequeTurnovers.OrderBy(x => x.TrsArticleCode).First();
            // The source is the person side of the latest movement, not a bank account as in the
            // received-cheque return.
            var fromAssignorCommandDto = new AssignorCommandDto()
            {
                Type = AssignorType.Person,
                Code = lastInTrsCheque.ToCorrespondentCode.GetValueOrDefault(),
                Name = lastInTrsCheque.ToCorrespondentName,
                SubsidiaryCode = lastInTrsCheque.ToSubsidiaryAccountCode,
                DetailCode = lastInTrsCheque.ToDetailAccountCode,
                CostCenterCode = lastInTrsCheque.ToCostCenterAccountCode,
                ProjectCode = lastInTrsCheque.ToProjectAccountCode
            };
            // Only the cash desk's cheque subsidiary account is used here, with no bounced-cheque
            // variant.
            var toAssignorCommandDto = new AssignorCommandDto()
            {
                Type = AssignorType.CashDeskBalance,
                Code = request.CashDeskCode,
                Name = cashDesk.Name,
                SubsidiaryCode = cashDesk.ChequeSubsidiaryAccountCode,
                DetailCode = hasLinkCorrespondent ? firstInTrsCheque.FromDetailAccountCode : cashDesk.DetailAccountCode
            };

            // BaseCode is the highest article code, the same movement as lastInTrsCheque. Example:
            // movements 10, 14 and 21 give BaseCode 21, last 21 and first 10. ChequeIn's summary
            // comes from the first movement in repository order, not from firstInTrsCheque.
            var item = new TreasuryDocumentItemCommandDto()
            {
                From = fromAssignorCommandDto,
                To = toAssignorCommandDto,
                Amount = lastInTrsCheque.Amount,
                TrsOperationType = TrsOperationType.ChequeOutReturned,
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
                    Summary = inTrsChequeTurnovers.First().ChequeSummary
                }

            };

            // Every document shares the request's date and summary, and the issuing system is
            // fixed.
            var trsDocCommand = new CreateTrsDocumentCommand()
            {
                Summary = request.Summary,
                Date = request.Date,
                Items = new[] { item },
                IssuerSystem = SystemModule.ValtelixHesabdari
            };
            
            // Each cheque is sent as its own command, so earlier documents are already created
            // when a later one is processed.
            var result = await _mediator.Send(trsDocCommand, cancellationToken);
            messages.Add(result.Message);
            serials.Add(result.Data);

            // One extra message is added per cheque. Its wording depends on whether the latest
            // movement was a redemption or a spend.
            messages.Add(lastInTrsCheque.TrsOperationType == (byte)TrsOperationType.ChequeOutRedeemed
                ? _translate.GetValue("عملیات برگشت چک استرداد شده به صندوق خزانه با موفقیت انجام شد")
                : _translate.GetValue("عملیات برگشت چک خرج شده به صندوق خزانه با موفقیت انجام شد"));
        }

        // The log is written once after all cheques are processed, and it lists every requested
        // code.
        await unitOfWork.TreasuryDocumentRepository.InsertLogAsync(_translate.GetValue("عملیات برگشت چک خرج شده به صندوق خزانه") + " " + _translate.GetValue("کد چک") + ":" + request.ChequeCodes.Join(","), "Ins");

        // Data lists the serials comma-separated; for example, 501 and 502 give "501,502".
        // Messages are joined with HTML line breaks, two per cheque.
        return new()
        {
            Data = serials.Join(","),
            Message = messages.Join("<br />")
        };
    }
}
