/*
 * Settles selected sale installments by recording a treasury receipt and then matching its
 * accounting articles against the installments' debit articles. Handle runs two steps in a fixed
 * order. InsertReceiptDocumentAsync loads the installments, checks that they share one detail,
 * cost-center and project account, and builds receipt items from the request's bank, cash or
 * cheque entries. It sends these as a CreateReceiptCommand through the mediator.
 * InsertSettlementAsync takes the resulting treasury document serial, loads that document's
 * accounting articles and sends a SettleArticlesCommand pairing them with the debit articles.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Document;
using RENNOTIA.Valtelix.Application.DTOs.Sale.Installment;
using RENNOTIA.Valtelix.Application.Features.Accounting.Article.Commands;
using RENNOTIA.Valtelix.Application.Features.Accounting.Document.Queries;
using RENNOTIA.Valtelix.Application.Features.Treasury.Receipt.Command;
using RENNOTIA.Valtelix.Application.Responses;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Sale.Installment.Commands
{
    internal sealed class SettleInstallmentCommandHandler : IRequestHandler<SettleInstallmentCommand, BaseCommandResponse<long>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly IMediator _mediator;
        private readonly ITranslate _translate;
        private readonly ITokenHelper _tokenHelper;

        public SettleInstallmentCommandHandler(IUnitOfWorkContext unitOfWorkContext,
            IMediator mediator, ITranslate translate, ITokenHelper tokenHelper)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _mediator = mediator;
            _translate = translate;
            _tokenHelper = tokenHelper;
        }
        /// <summary>
        /// The settlement step needs the serial returned by the receipt step in res.Data, so the
        /// order of these two calls cannot be swapped; the caller gets the receipt response
        /// unchanged.
        /// </summary>
        public async Task<BaseCommandResponse<long>> Handle(SettleInstallmentCommand request, CancellationToken cancellationToken)
        {
            var res = await InsertReceiptDocumentAsync(request);
            await InsertSettlementAsync(res.Data, request);
            return res;
        }

        private async Task<BaseCommandResponse<long>> InsertReceiptDocumentAsync(SettleInstallmentCommand request)
        {
            // The rate is fixed at 1 and every item uses the logged-in base currency, so amounts
            // are taken as base-currency values.
            var currencyRate = 1;
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
            var invoiceRepository = unitOfWork.InvoiceRepository;

            // The debit article codes are joined into one comma-separated selection string, for
            // example codes 5 and 9 become "5,9".
            var installments = await invoiceRepository
                .GetAllInstallmentsAsync(null, null, null, selectionCriteria: request.DebitAccArticleCodes.Join(","));

            // Grouping on the three account codes yields one group when all installments match.
            // Two installments with different cost centers give two groups, and the whole
            // settlement is rejected before anything is written.
            if (installments.Result.GroupBy(x => new
            {
                x.AccDetailAccountCode,
                x.AccCostCenterAccountCode,
                x.AccProjectAccountCode
            }).Count() > 1)
                throw new ApplicationException(_translate.GetValue("آیتم های انتخاب شده جهت تسویه باید از لحاظ حساب های تفصیل، مرکز هزینه، پروژه یکسان باشند"));

            // Document type and correspondent are read from the first installment. An empty result
            // passes the group check with zero groups, but First() then throws
            // InvalidOperationException.
            var docTypeCode = installments.Result.Select(x => x.DocumentTypeCode).First();
            var correspondentCode = installments.Result.Select(x => x.CorrespondentCode).First();
            var docType = await unitOfWork.DocumentTypeRepository.GetAsync(docTypeCode);
            var costCenterAccountCode = installments.Result.Select(x => x.AccCostCenterAccountCode).First();
            var projectAccountCode = installments.Result.Select(x => x.AccProjectAccountCode).First();

            // One receipt item is built per request item. Each payment kind is mapped only when
            // present; a null Bank, Cash or ChequeIn leaves its info null through the
            // null-conditional.
            List<DTOs.Treasury.Receipt.ReceiptItemCommandDto> items = [];
            foreach (var item in request.Items)
            {
                // Every payment kind draws from the same correspondent, cost center and project.
                // The subsidiary account falls back to 0 when the document type has none.
                var bankInfo = item.Bank?.To(x =>
                {
                    return new DTOs.Treasury.Receipt.ReceiptItemBankCommandDto
                    {
                        FromCorrespondentCode = correspondentCode,
                        FromSubsidiaryAccountCode = docType.CorrespondentSubsidiaryAccountCode ?? 0,
                        FromCostCenterAccountCode = costCenterAccountCode,
                        FromProjectAccountCode = projectAccountCode,
                        ToBankAccountCode = x.BankAccountCode
                    };
                });

                var cashInfo = item.Cash?.To(x =>
                {
                    return new DTOs.Treasury.Receipt.ReceiptItemCashCommandDto
                    {
                        FromCorrespondentCode = correspondentCode,
                        FromSubsidiaryAccountCode = docType.CorrespondentSubsidiaryAccountCode ?? 0,
                        FromCostCenterAccountCode = costCenterAccountCode,
                        FromProjectAccountCode = projectAccountCode,
                        ToCashDeskCode = x.CashDeskCode
                    };
                });

                // Incoming cheques are always recorded as Normal cheques and are routed to the
                // given cash desk.
                var chequeInInfo = item.ChequeIn?.To(x =>
                {
                    return new DTOs.Treasury.Receipt.ReceiptItemChequeCommandDto
                    {
                        Date = x.Date,
                        Number = x.Number,
                        SayadId = x.SayadId,
                        Type = Enums.Treasury.ChequeType.Normal,
                        BankName = x.BankName,
                        FromCorrespondentCode = correspondentCode,
                        FromSubsidiaryAccountCode = docType.CorrespondentSubsidiaryAccountCode ?? 0,
                        FromCostCenterAccountCode = costCenterAccountCode,
                        FromProjectAccountCode = projectAccountCode,
                        PhoneNo = x.PhoneNo,
                        ToCashDeskCode = x.CashDeskCode
                    };
                });

                items.Add(new()
                {
                    Amount = item.Amount,
                    CurrencyTypeCode = _tokenHelper.LoginInfo.BaseCurrencyCode,
                    CurrencyRate = currencyRate,
                    Summary = _translate.GetValue("بابت تسویه اقساط"),
                    Bank = bankInfo,
                    Cash = cashInfo,
                    ChequeIn = chequeInInfo
                });
            }

            var ins = new CreateReceiptCommand
            {
                Items = items,
                Date = request.Date,
                Summary = _translate.GetValue("بابت تسویه اقساط")
            };

            // The receipt is created by the CreateReceiptCommand handler; its response Data is
            // what Handle passes on as the treasury document serial.
            return await _mediator.Send(ins);
        }

        /// <summary>
        /// If no treasury header matches the serial, the method returns without settling anything.
        /// </summary>
        private async Task InsertSettlementAsync(long trsDocumentSerial, SettleInstallmentCommand request)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
            var trsDocument = (await unitOfWork
                    .TreasuryDocumentRepository
                    .GetAllHeaderAsync([trsDocumentSerial]))
                .FirstOrDefault();

            if (trsDocument != null)
            {
                // The articles are found through the treasury document's accounting document
                // number and fiscal year.
                var articles = await unitOfWork
                    .DocumentRepository
                    .GetArticlesLiteAsync(null, trsDocument.AccDocumentNumber, trsDocument.FiscalYear);

                // All articles of the new receipt document form the credit side, matched against
                // the originally selected debit articles.
                await _mediator.Send(new SettleArticlesCommand
                {
                    CreditArticleCodes = articles.Select(x => x.Code),
                    DebitArticleCodes = request.DebitAccArticleCodes
                });
            }
        }
    }
}
