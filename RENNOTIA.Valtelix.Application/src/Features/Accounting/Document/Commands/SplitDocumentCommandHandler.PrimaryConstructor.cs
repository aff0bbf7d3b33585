/*
 * Splits a document. The selected item codes lead to their header, and the whole document is
 * loaded through GetDocumentQuery. A CreateDocumentCommand then builds a new document with the
 * same fiscal year and date holding only the selected items. An UpdateDocumentCommand rewrites the
 * source with the remaining items. Both commands are projected from the one loaded copy, so each
 * of its items lands in exactly one of the two documents.
 */
using RENNOTIA.Valtelix.Application.Features.Accounting.Core.Document;
using RENNOTIA.Valtelix.Application.Features.Accounting.Document.Queries;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.Document.Commands;

internal sealed class SplitDocumentCommandHandler(
    IUnitOfWorkContext unitOfWorkContext,
    IMediator mediator,
    ITranslate translate) : IRequestHandler<SplitDocumentCommand, BaseCommandResponse<bool>>
{
    public async Task<BaseCommandResponse<bool>> Handle(SplitDocumentCommand request,
        CancellationToken cancellationToken)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();
        // The document is loaded by the first header's number and fiscal year alone; selected
        // codes that are not among its items appear in neither command.
        var headers = await unitOfWork.DocumentRepository.GetHeaderLiteByItemAsync(request.DocumentItemCodes!);
        var documentQuery = await mediator.Send(new GetDocumentQuery
        {
            IsNote = false,
            Number = headers.First().Number,
            FiscalYear = headers.First().FiscalYear
        }, cancellationToken);
        // The document must exist here, since Data is dereferenced with the null-forgiving
        // operator below.
        var document = documentQuery.Data;
        // Each selected item keeps its code, amounts, currency fields, tracking data, index and
        // account codes; SubsidiaryAccountCode must have a value or the Value access throws.
        await mediator.Send(new CreateDocumentCommand
        {
            FiscalYear = document!.FiscalYear,
            Date = document.Date,
            Items = document.Items.Where(x => request.DocumentItemCodes!.Contains(x.Code)).Select(x =>
                new DocumentItemParamDto
                {
                    Code = x.Code,
                    ReferenceKey = x.ReferenceKey,
                    ReferenceTable = x.ReferenceTbl,
                    TrackingCode = x.TrackingCode,
                    TrackingDate = x.TrackingDate,
                    Summary = x.Summary,
                    CurrencyRate = x.CurrencyRate,
                    CurrencyTypeCode = x.CurrencyTypeCode,
                    Credit = x.Credit,
                    Debit = x.Debit,
                    CurrencyCredit = x.CurrencyCredit,
                    CurrencyDebit = x.CurrencyDebit,
                    Index = x.Index,
                    Account = new AccountParamDto
                    {
                        SubsidiaryCode = x.SubsidiaryAccountCode!.Value,
                        DetailCode = x.DetailAccountCode,
                        CostCenterCode = x.CostCenterAccountCode,
                        ProjectCode = x.ProjectAccountCode,
                    }
                })
        }, cancellationToken);

        // Passing the document's own number as both Number and CurrentNumber keeps its number,
        // state, date, daily code, reference code and summary. Only its item list changes, and the
        // request is marked as coming from the Accounting module.
        await mediator.Send(new UpdateDocumentCommand
        {
            Number = document.Number,
            CurrentNumber = document.Number,
            FiscalYear = document.FiscalYear,
            CurrentState = document.State,
            Date = document.Date,
            DateLocal = document.DateLocal,
            DailyCode = document.DailyCode,
            ReferenceCode = document.ReferenceCode,
            Summary = document.Summary,
            RequesterSystem = Domain.Enums.SystemModule.Accounting,
            Items = document.Items.Where(x => !request.DocumentItemCodes!.Contains(x.Code)).Select(x =>
                new DocumentItemParamDto
                {
                    Code = x.Code,
                    ReferenceKey = x.ReferenceKey,
                    ReferenceTable = x.ReferenceTbl,
                    TrackingCode = x.TrackingCode,
                    TrackingDate = x.TrackingDate,
                    Summary = x.Summary,
                    CurrencyRate = x.CurrencyRate,
                    CurrencyTypeCode = x.CurrencyTypeCode,
                    Credit = x.Credit,
                    Debit = x.Debit,
                    CurrencyCredit = x.CurrencyCredit,
                    CurrencyDebit = x.CurrencyDebit,
                    Index = x.Index,
                    Account = new AccountParamDto
                    {
                        SubsidiaryCode = x.SubsidiaryAccountCode!.Value,
                        DetailCode = x.DetailAccountCode,
                        CostCenterCode = x.CostCenterAccountCode,
                        ProjectCode = x.ProjectAccountCode,
                    }
                })
        }, cancellationToken);
        // Success is returned once both commands are sent; their responses are not inspected.
        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = translate.GetValue("عملیات تجزیه سند با موفقیت انجام شد")
        };
    }
}
