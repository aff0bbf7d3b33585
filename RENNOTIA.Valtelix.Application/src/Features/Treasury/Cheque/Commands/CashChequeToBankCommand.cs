/*
 * Takes incoming cheques held in a cash desk and posts, for each one, a treasury document moving
 * its amount from that cash desk into a chosen bank account. The cash desk and the cheque's
 * amount, currency and details come from the newest turnover row. The bank account's name and
 * accounts are looked up by the request's code. Each document is sent through the mediator
 * separately, then a single log entry is written and all serials and messages are combined into
 * one response.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Document;
using RENNOTIA.Valtelix.Application.Features.Treasury.Document.Commands;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Enums;
using RENNOTIA.Valtelix.Domain.Enums.Treasury;
using System.Linq;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Cheque.Commands;
/// <summary>
/// Request to deposit the listed cheques into the bank account given by BankAccountCode, dated
/// Date.
/// </summary>
public class CashChequeToBankCommand : IRequest<BaseCommandResponse<string>>
{
    public string? Summary { get; set; }

    public DateTime Date { set; get; }

    public IEnumerable<long> ChequeCodes { set; get; } = null!;
    public long BankAccountCode { get; set; }
}

internal sealed class CashChequeToBankCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate
    , IMediator mediator)
    : IRequestHandler<CashChequeToBankCommand, BaseCommandResponse<string>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;
    private readonly ITranslate _translate = translate;
    private readonly IMediator _mediator = mediator;

    public async Task<BaseCommandResponse<string>> Handle(CashChequeToBankCommand request
        , CancellationToken cancellationToken)
    {
        var UnitOfWork = _unitOfWorkContext.GetUnitOfWork();
        var messages = new List<string>();
        var serials = new List<long>();

        foreach (var code in request.ChequeCodes)
        {
            var chequeTurnover = await UnitOfWork.TreasuryDocumentRepository.GetChequeInTurnoverAsync(code);

            var from = new AssignorCommandDto();
            // The highest TrsArticleCode is the latest movement, and its destination cash desk
            // becomes the source. First() throws on an empty turnover.
            var lastRow = chequeTurnover.OrderByDescending(x => x.TrsArticleCode).First();
            from.Type = AssignorType.CashDesk;
            from.Code = lastRow.ToCashDeskCode.GetValueOrDefault();
            from.Name = lastRow.ToCashDeskName;
            from.SubsidiaryCode = lastRow.ToSubsidiaryAccountCode;
            from.DetailCode = lastRow.ToDetailAccountCode;
            from.CostCenterCode = lastRow.ToCostCenterAccountCode;
            from.ProjectCode = lastRow.ToProjectAccountCode;


            var to = new AssignorCommandDto();
            // The same bank account is fetched again for every cheque. Only its cash subsidiary
            // and detail account codes are copied, so cost center and project stay unset on the
            // destination.
            var bankAccount = await UnitOfWork.BankAccountRepository.GetAsync(request.BankAccountCode);
            to.Type = AssignorType.BankAccount;
            to.Code = request.BankAccountCode;
            to.Name = bankAccount.Name;
            to.SubsidiaryCode = bankAccount.CashSubsidiaryAccountCode;
            to.DetailCode = bankAccount.DetailAccountCode;

            // firstRow is used only for the correspondent the cheque was originally received from.
            // Amount, currency and cheque data come from lastRow.
            var firstRow = chequeTurnover.OrderBy(x => x.TrsArticleCode).First();
            var item = new TreasuryDocumentItemCommandDto()
            {
                From = from,
                To = to,
                Amount = lastRow.Amount,
                TrsOperationType = TrsOperationType.CashCheque,
                CurrencyTypeCode = lastRow.CurrencyTypeCode,
                CurrencyRate = lastRow.CurrencyRate,
                BaseCode = chequeTurnover.Max(x => x.TrsArticleCode),
                ChequeIn = new ChequeInCommandDto
                {
                    Code = code,
                    Number = lastRow.ChequeNumber,
                    Date = lastRow.ChequeDate,
                    Type = (Application.Enums.Treasury.ChequeType)lastRow.ChequeType,
                    CorrespondentCode = firstRow.FromCorrespondentCode,
                    Summary = chequeTurnover.First().ChequeSummary
                }
            };

            var command = new CreateTrsDocumentCommand
            {
                Summary = request.Summary,
                Date = request.Date,
                Items = new[] { item },
                IssuerSystem = SystemModule.Treasury,
            };

            // The returned serial is collected in the same order as ChequeCodes.
            var itemResponse = await _mediator.Send(command, cancellationToken);
            messages.Add(itemResponse.Message);
            serials.Add(itemResponse.Data);
        }

        messages.Add(_translate.GetValue("عملیات وصول مستقیم چک به بانک با موفقیت انجام شد"));
        // Written once for the whole batch, listing every requested cheque code after a translated
        // label.
        await UnitOfWork.TreasuryDocumentRepository.InsertLogAsync(_translate.GetValue("عملیات مستقیم وصول چک به بانک") + " "
                   + _translate.GetValue("کد چک") + ":" + request.ChequeCodes.Join(",")
                    , TrsLogMode.Ins.ToString(), "");

        return new BaseCommandResponse<string>
        {
            Data = serials.Join(","),
            Message = messages.Join("<br />"),
        };
    }
}
