/*
 * Hands incoming cheques over to a bank account by issuing one Cheque_Deposit treasury document
 * per cheque. Before the loop it reads the detail account group stored under the
 * LinkHesab/Person_Group key. It then asks whether the bank account's floating-cheque subsidiary
 * account is linked to that group. For each cheque it loads the turnover rows and takes the
 * highest article as the cheque's current holder and the lowest as its first movement, then builds
 * a cash desk to bank account item. Serials and messages of all created documents are collected, a
 * log entry is written, and both lists are returned joined.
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
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Document;
using RENNOTIA.Valtelix.Application.Enums.Treasury;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Cheque.Commands;
#region Requests
#endregion Requests

internal sealed partial class DepositeChequeToBankCommandHandler : IRequestHandler<DepositeChequeToBankCommand, BaseCommandResponse<string>>
{
    #region Fields

    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;
    private readonly IMediator _mediator;

    #endregion Fields

    #region Constructors

    public DepositeChequeToBankCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, IMediator mediator)
    {
        #region Init Parameters

        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
        _mediator = mediator;

        #endregion Init Parameters
    }

    #endregion Constructors

    #region Methods

    public async Task<BaseCommandResponse<string>> Handle(DepositeChequeToBankCommand request, CancellationToken cancellationToken)
    {
        #region Init Parameters
        IUnitOfWork unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        var messages = new List<string>();
        List<long> serials = [];
        #endregion Init Parameters


        #region issue for submit cheques to bank
        string correspondentDetailAccountGroupText = await unitOfWork.KeyValueRepository.GetValueAsync("LinkHesab", "Person_Group", "");
        // The stored text is converted with ToLong, which is given -1 as its fallback argument.
        long correspondentDetailAccountGroup = correspondentDetailAccountGroupText.ToLong(-1);
        /*
         * در صورت اینکه گروه تفصیلی انتخابی در تنظیمات معرف تفصیلی مربوط به حساب بانکی باشد
         * در عملیات واگذاری چک تفصیلی حساب بانکی مبدا سند ثبت خواهد شد
         */
        var bankAccount= await unitOfWork.BankAccountRepository.GetAsync(request.BankAccountCode);
        // This is computed once for the whole request because it depends only on the bank account.
        // A bank account that is not found sends subsidiary code 0.
        var hasLinkCorrespondent= await unitOfWork.SubsidiaryAccountRepository.HasLinkDetailAccountGroupAsync(correspondentDetailAccountGroup, bankAccount?.FloatingChequeSubsidiaryAccountCode ?? 0);
        // Each cheque gets its own document and serial; the cheques do not share one document.
        foreach (long code in request.ChequeCodes)
        {

            // These are all the turnover rows of this cheque. The First calls below throw if the
            // sequence is empty.
            IEnumerable<Application.DTOs.Treasury.Cheque.ChequeTurnoverDto> chequeTurnover = await unitOfWork.TreasuryDocumentRepository.GetChequeInTurnoverAsync(code);

            var from = new AssignorCommandDto();
            // Rows are sorted by TrsArticleCode. For articles 10, 14 and 20, lastChequeTurnover is
            // article 20 and firstChequeTurnover is article 10.
            var lastChequeTurnover = chequeTurnover.OrderByDescending(x => x.TrsArticleCode).First();
            var firstChequeTurnover = chequeTurnover.OrderBy(x => x.TrsArticleCode).First();
            from.Type = AssignorType.CashDesk;
            // The cheque leaves the cash desk recorded as the destination of its latest movement.
            // A null cash desk code becomes 0.
            from.Code = lastChequeTurnover.ToCashDeskCode ?? 0;
            from.Name = lastChequeTurnover.ToCashDeskName;
            from.SubsidiaryCode = lastChequeTurnover.ToSubsidiaryAccountCode;
            from.DetailCode = lastChequeTurnover.ToDetailAccountCode;
            from.CostCenterCode = lastChequeTurnover.ToCostCenterAccountCode;
            from.ProjectCode = lastChequeTurnover.ToProjectAccountCode;

            var to = new AssignorCommandDto();
            to.Type = AssignorType.BankAccount;
            to.Code = request.BankAccountCode;
            to.Name = bankAccount?.Name;
            to.SubsidiaryCode = bankAccount?.FloatingChequeSubsidiaryAccountCode ?? 0;
            // When the group is linked, the destination detail is the source detail taken from the
            // latest movement. Otherwise it is the bank account's own detail code, or null if the
            // account was not found.
            to.DetailCode = hasLinkCorrespondent ? from.DetailCode : bankAccount?.DetailAccountCode;

            // BaseCode is the highest article code, so it is the same row as lastChequeTurnover
            // (20 in the example). Cheque number, date and type also come from that row. The
            // correspondent comes from the earliest row, and the summary from the first row in
            // repository order rather than either sorted row.
            var item = new TreasuryDocumentItemCommandDto()
            {
                From = from,
                To = to,
                Amount = lastChequeTurnover.Amount,
                TrsOperationType = TrsOperationType.Cheque_Deposit,
                CurrencyTypeCode = lastChequeTurnover.CurrencyTypeCode,
                CurrencyRate = lastChequeTurnover.CurrencyRate,
                BaseCode = chequeTurnover.Max(x => x.TrsArticleCode),
                ChequeIn = new ChequeInCommandDto
                {
                    Code=code,
                    Number = lastChequeTurnover.ChequeNumber,
                    Date = lastChequeTurnover.ChequeDate,
                    Type = (ChequeType)(lastChequeTurnover.ChequeType),
                    CorrespondentCode = firstChequeTurnover.FromCorrespondentCode,
                    Summary = chequeTurnover.First().ChequeSummary,
                }
            };

            // The documents share only the request's summary and date; no document type is set
            // here.
            var createResult = await _mediator.Send(new CreateTrsDocumentCommand
            {
                Summary = request.Summary,
                Date = request.Date,
                Items = [item],
                IssuerSystem = SystemModule.Treasury
            }, cancellationToken);

            // Message and serial are appended in step, so index n of each list belongs to the same
            // cheque.
            messages.Add(createResult.Message);
            serials.Add(createResult.Data);
        }

        // The success text is appended once, after all per-document messages.
        messages.Add(_translate.GetValue("عملیات واگذار چک به بانک با موفقیت انجام شد"));


        #region Insert Log

        // The log names every requested cheque code, joined with commas, under the action tag Ins.
        await unitOfWork.TreasuryDocumentRepository.InsertLogAsync
            (
            logContent: _translate.GetValue("عملیات واگذار چک به بانک") + " " + _translate.GetValue("کد چک") + ":" + request.ChequeCodes.Join(","),
            "Ins"
            );

        #endregion Insert Log

        #endregion issue for submit cheques to bank

        // Data lists the new serials comma-separated, for example 501,502 for two cheques.
        // Messages are joined with <br /> tags.
        return new BaseCommandResponse<string>()
        {
            Data = serials.Join(","),
            Message = messages.Join("<br />")
        };
    }

    #endregion Methods

}
