/*
 * Moves incoming cheques from the cash desk holding them into a cash desk chosen by the request,
 * posting one treasury document per cheque with operation type CashChequeToCashDesk. The newest
 * turnover row gives the source desk and the cheque data, and the oldest row gives the original
 * correspondent. Each document is sent through the mediator on its own, then one log entry is
 * written and the serials and messages are combined.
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
/// Request naming the target cash desk by CashDeskCode, together with the cheques, the document
/// date and an optional summary.
/// </summary>
public class CashChequeToCashDeskCommand : IRequest<BaseCommandResponse<string>>
{
    public string? Summary { get; set; }

    public DateTime Date { set; get; }

    public IEnumerable<long> ChequeCodes { set; get; } = null!;
    public long CashDeskCode { get; set; }
}

internal sealed class CashChequeToCashDeskCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate
    , IMediator mediator)
    : IRequestHandler<CashChequeToCashDeskCommand, BaseCommandResponse<string>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;
    private readonly ITranslate _translate = translate;
    private readonly IMediator _mediator = mediator;

    public async Task<BaseCommandResponse<string>> Handle(CashChequeToCashDeskCommand request
        , CancellationToken cancellationToken)
    {
        var UnitOfWork = _unitOfWorkContext.GetUnitOfWork();
        var messages = new List<string>();
        var serials = new List<long>();

        foreach (var code in request.ChequeCodes)
        {
            var chequeTurnover = await UnitOfWork.TreasuryDocumentRepository.GetChequeInTurnoverAsync(code);

            var from = new AssignorCommandDto();
            // The highest TrsArticleCode is the cheque's latest movement, and its destination cash
            // desk becomes the source here. First() throws when the turnover is empty.
            var lastRow = chequeTurnover.OrderByDescending(x => x.TrsArticleCode).First();
            from.Type = AssignorType.CashDesk;
            // GetValueOrDefault yields 0 when the latest row has no cash desk code.
            from.Code = lastRow.ToCashDeskCode.GetValueOrDefault();
            from.Name = lastRow.ToCashDeskName;
            from.SubsidiaryCode = lastRow.ToSubsidiaryAccountCode;
            from.DetailCode = lastRow.ToDetailAccountCode;
            from.CostCenterCode = lastRow.ToCostCenterAccountCode;
            from.ProjectCode = lastRow.ToProjectAccountCode;


            var to = new AssignorCommandDto();
            // This is looked up once per cheque with the same code. Only its cash subsidiary and
            // detail account codes are carried over to the destination.
            var cashDesk = await UnitOfWork.CashDeskRepository.GetAsync(request.CashDeskCode);
            to.Type = AssignorType.CashDesk;
            to.Code = request.CashDeskCode;
            to.Name = cashDesk.Name;
            to.SubsidiaryCode = cashDesk.CashSubsidiaryAccountCode;
            to.DetailCode = cashDesk.DetailAccountCode;

            var firstRow = chequeTurnover.OrderBy(x => x.TrsArticleCode).First();
            // With articles 3, 8 and 12, Amount and cheque data come from 12, CorrespondentCode
            // comes from 3, and BaseCode is 12.
            var item = new TreasuryDocumentItemCommandDto()
            {
                From = from,
                To = to,
                Amount = lastRow.Amount,
                TrsOperationType = TrsOperationType.CashChequeToCashDesk,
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

            // A failing send stops the loop before the closing message and the log entry.
            var itemResponse = await _mediator.Send(command, cancellationToken);
            messages.Add(itemResponse.Message);
            serials.Add(itemResponse.Data);
        }

        messages.Add(_translate.GetValue("عملیات وصول چک به صندوق خزانه با موفقیت انجام شد"));
        await UnitOfWork.TreasuryDocumentRepository.InsertLogAsync(_translate.GetValue("عملیات وصول چک به صندوق خزانه") + " "
               + _translate.GetValue("کد چک") + ":" + request.ChequeCodes.Join(",")
                , TrsLogMode.Ins.ToString(), "");

        // Serials are comma-joined in ChequeCodes order, and messages are separated by HTML line
        // breaks.
        return new BaseCommandResponse<string>
        {
            Data = serials.Join(","),
            Message = messages.Join("<br />"),
        };
    }
}
