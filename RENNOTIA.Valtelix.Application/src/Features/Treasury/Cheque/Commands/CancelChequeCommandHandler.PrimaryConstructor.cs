/*
 * Cancels issued cheques by posting one new treasury document per cheque code, moving the cheque's
 * amount back to the bank account named as the source on its oldest turnover article. The turnover
 * rows are ordered by article code. The newest row supplies the party now holding the cheque, and
 * the oldest row supplies the bank account, amount, currency and cheque details. Each document is
 * created through the mediator. Their messages and serials are gathered into one combined response
 * after a single log entry.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Document;
using RENNOTIA.Valtelix.Application.Features.Treasury.Document.Commands;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.Validator.Treasury.Document;
using RENNOTIA.Valtelix.Domain.Enums;
using RENNOTIA.Valtelix.Domain.Enums.Treasury;
using System.Linq;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Cheque.Commands;

/// <summary>
/// Handles CancelChequeCommand. The unit of work is fetched from the context on each call rather
/// than held as a field.
/// </summary>
internal sealed class CancelChequeCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, IMediator mediator) 
    : IRequestHandler<CancelChequeCommand, BaseCommandResponse<string>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;
    private readonly ITranslate _translate = translate;
    private readonly IMediator _mediator = mediator;

    public async Task<BaseCommandResponse<string>> Handle(CancelChequeCommand request
        , CancellationToken cancellationToken)
    {
        var UnitOfWork = _unitOfWorkContext.GetUnitOfWork();
        var messages = new List<string>();
        var serials = new List<long>();

        foreach (var code in request.ChequeCodes)
        {
            var chequeTurnOver = await UnitOfWork.TreasuryDocumentRepository.GetChequeOutTurnoverAsync(code);

            var from = new AssignorCommandDto();
            // First() throws when a cheque has no turnover rows, so each code needs at least one
            // article. The highest TrsArticleCode marks the latest movement.
            var lastRow = chequeTurnOver.OrderByDescending(x => x.TrsArticleCode).First();
            // When the request gives a subsidiary account, the source becomes that account with
            // the request's own detail, cost center and project codes. Otherwise the source is the
            // correspondent that the latest article paid the cheque to.
            if (request.SubsidiaryAccountCode != null)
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
                from.Code = lastRow.ToCorrespondentCode.GetValueOrDefault();
                from.Name = lastRow.ToCorrespondentName;
                from.SubsidiaryCode = lastRow.ToSubsidiaryAccountCode;
                from.DetailCode = lastRow.ToDetailAccountCode;
                from.CostCenterCode = lastRow.ToCostCenterAccountCode;
                from.ProjectCode = lastRow.ToProjectAccountCode;
            }

            var to = new AssignorCommandDto();
            // With articles 10, 14 and 17, firstRow is 10 and gives the bank account, while
            // lastRow and BaseCode both point at 17.
            var firstRow = chequeTurnOver.OrderBy(x => x.TrsArticleCode).First();
            to.Type = AssignorType.BankAccount;
            to.Code = firstRow.FromBankAccountCode.GetValueOrDefault();
            to.Name = firstRow.FromBankAccountName;
            to.SubsidiaryCode = firstRow.FromSubsidiaryAccountCode;
            to.DetailCode = firstRow.FromDetailAccountCode;
            to.CostCenterCode = firstRow.FromCostCenterAccountCode;
            to.ProjectCode = firstRow.FromProjectAccountCode;

            // Amount, currency and cheque fields come from the oldest article. The cast of
            // ChequeBookCode to long needs it to have a value. Summary is read from whichever row
            // the repository returned first, not from firstRow.
            var item = new TreasuryDocumentItemCommandDto()
            {
                From = from,
                To = to,
                Amount = firstRow.Amount,
                TrsOperationType = TrsOperationType.CancellationPay,
                CurrencyTypeCode = firstRow.CurrencyTypeCode,
                CurrencyRate = firstRow.CurrencyRate,
                BaseCode = chequeTurnOver.Max(x => x.TrsArticleCode),
                ChequeOut = new ChequeOutCommandDto
                {
                    Code = code,
                    Number = firstRow.ChequeNumber!,
                    Date = firstRow.ChequeDate,
                    Type = (Application.Enums.Treasury.ChequeType?)firstRow.ChequeType,
                    ChequeBookCode = (long)firstRow.ChequeBookCode!,
                    CorrespondentCode = firstRow.ToCorrespondentCode,
                    Summary = chequeTurnOver.First().ChequeSummary
                }
            };

            var command = new CreateTrsDocumentCommand
            {
                Summary = request.Summary,
                Date = request.Date,
                Items = new[] { item },
                IssuerSystem = SystemModule.Treasury,
            };

            // Each cheque gets its own document. If a send throws, the loop stops and neither the
            // closing message nor the log entry is written.
            var itemResponse = await _mediator.Send(command, cancellationToken);
            messages.Add(itemResponse.Message);
            serials.Add(itemResponse.Data);
        }

        // This also runs when ChequeCodes is empty, so the messages then hold only this translated
        // text.
        messages.Add(_translate.GetValue("عملیات ابطال چک پرداختی با موفقیت انجام شد"));
        await UnitOfWork.TreasuryDocumentRepository.InsertLogAsync(_translate.GetValue("عملیات ابطال چک پرداختی") + " "
                + _translate.GetValue("کد چک") + ":" + request.ChequeCodes.Join(",")
                , TrsLogMode.Ins.ToString(), "");

        // Data lists the returned serials comma-separated in ChequeCodes order, and Message joins
        // the per-document messages with HTML line breaks.
        return new BaseCommandResponse<string>
        {
            Data = serials.Join(","),
            Message = messages.Join("<br />"),
        };
    }
}
