/*
 * Rewrites the instalment rows of an invoice's accounting document through MediatR. It reads the
 * header from the factor repository, fetches the document's articles with GetDocumentQuery and
 * splits off the instalment rows. It then sends the kept rows plus the new instalments as
 * UpdateInstallmentDocumentCommand and returns that command's response unchanged.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Account.Params;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Document;
using RENNOTIA.Valtelix.Application.Features.Accounting.Document.Commands;
using RENNOTIA.Valtelix.Application.Features.Accounting.Document.Queries;
using Utils;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Sale.Installment.Commands
{
    /// <summary>
    /// Replaces the instalments of an invoice: they are the dated debit rows of the invoice's
    /// accounting document, so the invoice header gives that document; its other rows stay as they
    /// are and the new instalments, in the invoice's currency, are owed on the account the replaced
    /// ones were.
    /// </summary>
    internal sealed class UpdateInstallmentCommandHandler : IRequestHandler<UpdateInstallmentCommand, BaseCommandResponse<bool>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly IMediator _mediator;
        private readonly ITranslate _translate;

        public UpdateInstallmentCommandHandler(IUnitOfWorkContext unitOfWorkContext, IMediator mediator, ITranslate translate)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _mediator = mediator;
            _translate = translate;
        }

        public async Task<BaseCommandResponse<bool>> Handle(UpdateInstallmentCommand request, CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
            var header = (await unitOfWork.BaseFactorRepository.GetHeaderAsync([request.FactorSerial], request.FiscalYear)).FirstOrDefault();

            // A missing header and a header without a document number both end here with a
            // translated failure, before any document is read.
            if (header?.AccDocumentNumber == null)
                return BaseCommandResponse<bool>.Failure(_translate.GetValue("فاکتور سند حسابداری ندارد"));

            // A response with no Data or no Items yields an empty list rather than null, so the
            // steps below run on zero articles.
            var articles = (await _mediator.Send(new GetDocumentQuery { Number = header.AccDocumentNumber.Value, FiscalYear = request.FiscalYear }, cancellationToken)).Data?.Items?.ToList() ?? [];
            // An instalment row is a debit with a tracking date; credits and undated debits are
            // kept as ordinary rows.
            var installmentRows = articles.Where(x => x.Debit > 0 && x.TrackingDate.IsNotEmpty()).ToList();
            // A null subsidiary code becomes 0; the other account parts are copied as they are.
            static AccountParamDto Account(DTOs.Accounting.Article.ArticleDto x) => new()
                { SubsidiaryCode = x.SubsidiaryAccountCode ?? 0, DetailCode = x.DetailAccountCode, CostCenterCode = x.CostCenterAccountCode, ProjectCode = x.ProjectAccountCode };
            // All new instalments are posted to the first existing instalment row's account; with
            // no such row the account is null.
            var account = installmentRows.Select(Account).FirstOrDefault();

            // One counter numbers both lists, so kept rows come first. Example: three kept rows
            // get 1 to 3, and two new instalments get 4 and 5.
            var index = 0;
            var items = articles.Except(installmentRows).Select(x => new DocumentItemParamDto
            {
                Index = ++index, Code = x.Code, Summary = x.Summary, Debit = x.Debit, Credit = x.Credit, TrackingCode = x.TrackingCode,
                TrackingDate = x.TrackingDate, CurrencyDebit = x.CurrencyDebit, CurrencyCredit = x.CurrencyCredit, CurrencyTypeCode = x.CurrencyTypeCode,
                CurrencyRate = x.CurrencyRate, ReferenceKey = x.ReferenceKey, ReferenceTable = x.ReferenceTbl, Account = Account(x)
            }).ToList();
            // A null Installments list adds nothing, leaving only the kept rows. Each new row is a
            // debit dated by DateLocal, in the header's currency and rate.
            items.AddRange((request.Installments ?? []).Select(x => new DocumentItemParamDto
            {
                Account = account,
                Index = ++index,
                Code = x.AccArticleCode,
                Debit = x.Amount,
                TrackingDate = x.DateLocal,
                CurrencyTypeCode = header.CurrencyTypeCode,
                CurrencyRate = header.CurrencyRate,
                Summary = _translate.GetValue("ثبت اقساط")
            }));

            return await _mediator.Send(new UpdateInstallmentDocumentCommand
            {
                Number = header.AccDocumentNumber.Value,
                FiscalYear = request.FiscalYear,
                Installments = items
            }, cancellationToken);
        }
    }
}
