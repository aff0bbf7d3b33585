/*
 * Spends incoming cheques on a correspondent by issuing one Expend treasury document per cheque.
 * For each cheque it loads the turnover rows and the target correspondent. It builds an item whose
 * source is the cash desk recorded as the destination of the highest-numbered article and whose
 * destination is the correspondent. The destination takes its subsidiary, cost center and project
 * codes from the request and its name and detail code from the correspondent record. Serials and
 * messages are gathered across cheques, a log entry is written, and both are returned joined.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Exceptions;
using RENNOTIA.Valtelix.Domain.Enums;
using RENNOTIA.Valtelix.Domain.Enums.Treasury;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Threading;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Treasury.Document.Commands;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Cheque;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Document;
using RENNOTIA.Valtelix.Application.Enums.Treasury;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Cheque.Commands;
#region Requests
#endregion Requests

internal sealed partial class ExpendChequeToCorrespondentCommandHandler : IRequestHandler<ExpendChequeToCorrespondentCommand, BaseCommandResponse<string>>
{
    #region Fields

    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;
    private readonly IMediator _mediator;

    #endregion Fields

    #region Constructors

    public ExpendChequeToCorrespondentCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, IMediator mediator)
    {
        #region Init Parameters

        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
        _mediator = mediator;

        #endregion Init Parameters
    }

    #endregion Constructors

    #region Methods

    public async Task<BaseCommandResponse<string>> Handle(ExpendChequeToCorrespondentCommand request, CancellationToken cancellationToken)
    {
        #region Init Parameters
        IUnitOfWork unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        var messages = new List<string>();
        List<long> serials = [];

        #endregion Init Parameters


        #region issue for expend cheques to correspondent
        foreach (long code in request.ChequeCodes)
        {
            // The First calls below throw if a cheque has no turnover rows.
            var chequeTurnover = await unitOfWork.TreasuryDocumentRepository.GetChequeInTurnoverAsync(code);
            //جهت فراخوانی شماره حساب تفصیلی طرف حساب جاری خرج شونده
            var correspondent=await unitOfWork.CorrespondentRepository.GetAsync(request.CorrespondentCode);

            // Despite its name, lastChequeTurnover comes from an ascending sort, so it is the row
            // with the lowest article code: for articles 10, 14 and 20 it is 10.
            var lastChequeTurnover = chequeTurnover.OrderBy(x => x.TrsArticleCode).First();
            // A descending sort makes firstChequeTurnover the highest article, 20 in that example.
            // It supplies the source cash desk, the amount and the currency.
            var firstChequeTurnover = chequeTurnover.OrderByDescending(x => x.TrsArticleCode).First();

            var from = new AssignorCommandDto();
            from.Type = AssignorType.CashDesk;
            // A null cash desk code becomes 0.
            from.Code = firstChequeTurnover?.ToCashDeskCode ?? 0;
            from.Name = firstChequeTurnover?.ToCashDeskName;
            from.SubsidiaryCode = firstChequeTurnover.ToSubsidiaryAccountCode;
            from.DetailCode = firstChequeTurnover.ToDetailAccountCode;
            from.CostCenterCode = firstChequeTurnover.ToCostCenterAccountCode;
            from.ProjectCode = firstChequeTurnover.ToProjectAccountCode;

            var to = new AssignorCommandDto();
            to.Type = AssignorType.Correspondent;
            to.Code = request.CorrespondentCode;
            to.Name = correspondent.Name;
            // Subsidiary, cost center and project codes come from the request, while the name and
            // detail code come from the correspondent loaded in this iteration.
            to.SubsidiaryCode = request.SubsidiaryAccountCode;
            to.DetailCode = correspondent.DetailAccountCode;
            to.CostCenterCode = request.CostCenterAccountCode;
            to.ProjectCode = request.ProjectAccountCode;

            // BaseCode equals firstChequeTurnover's article code, the highest one. Cheque number,
            // date, type and correspondent come from the lowest article. The summary comes from
            // the first row in repository order.
            var item = new TreasuryDocumentItemCommandDto()
            {
                From = from,
                To = to,
                Amount = firstChequeTurnover.Amount,
                TrsOperationType = TrsOperationType.Expend,
                CurrencyTypeCode = firstChequeTurnover.CurrencyTypeCode,
                CurrencyRate = firstChequeTurnover.CurrencyRate,
                BaseCode = chequeTurnover.Max(x => x.TrsArticleCode),
                ChequeIn = new ChequeInCommandDto
                {
                    Code=code,
                    Number = lastChequeTurnover.ChequeNumber,
                    Date = lastChequeTurnover.ChequeDate,
                    Type = (ChequeType)(lastChequeTurnover.ChequeType),
                    CorrespondentCode = lastChequeTurnover.FromCorrespondentCode,
                    Summary = chequeTurnover.First().ChequeSummary,
                }
            };

            // One document per cheque; the documents share only the request's summary and date.
            var createResult = await _mediator.Send(new CreateTrsDocumentCommand
            {
                Summary = request.Summary,
                Date = request.Date,
                Items =[item],
                IssuerSystem = SystemModule.Treasury
            }, cancellationToken);

            // Message and serial are appended in step, so index n of each list belongs to the same
            // cheque.
            messages.Add(createResult.Message);
            serials.Add(createResult.Data);
        }


        // The success text is appended once, after all per-document messages.
        messages.Add(_translate.GetValue("عملیات خرج چک با موفقیت انجام شد"));

        #region Insert Log

        // The log lists every requested cheque code, joined with commas, under the action tag Ins.
        await unitOfWork.TreasuryDocumentRepository.InsertLogAsync
            (
            logContent: _translate.GetValue("عملیات خرج چک به اشخاص") + " " + _translate.GetValue("کد چک") + ":" + request.ChequeCodes.Join(","),
            "Ins"
            );

        #endregion Insert Log
        #endregion issue for Expend cheques to correspondent

        // Serials are returned comma-separated, for example 501,502 for two cheques, and messages
        // are joined with <br /> tags.
        return new BaseCommandResponse<string>()
        {
            Data = serials.Join(","),
            Message = messages.Join("<br />")
        };
    }

    #endregion Methods
}
