/*
 * Moves chosen articles out of an accounting document into a new document and leaves the rest in
 * the original. Handle finds the header that owns the chosen article codes and reloads the full
 * document through GetDocumentQuery. It then sends CreateDocumentCommand with the chosen articles
 * and UpdateDocumentCommand with the remaining ones, both through the mediator. The original keeps
 * its number, fiscal year, date and summary, and only its article list shrinks.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Document;
using RENNOTIA.Valtelix.Application.Features.Accounting.Core.Document;
using RENNOTIA.Valtelix.Application.Features.Accounting.Document.Queries;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.Document.Commands
{

    /// <summary>
    /// Holds only its three injected services, so nothing carries over between calls.
    /// </summary>
    internal sealed class SplitDocumentCommandHandler : IRequestHandler<SplitDocumentCommand, BaseCommandResponse<bool>>
    {
        private readonly IUnitOfWorkContext unitOfWorkContext;
        private readonly IMediator mediator;
        private readonly ITranslate translate;

        public SplitDocumentCommandHandler(
            IUnitOfWorkContext unitOfWorkContext,
            IMediator mediator,
            ITranslate translate)
        {
            this.unitOfWorkContext = unitOfWorkContext;
            this.mediator = mediator;
            this.translate = translate;
        }

        public async Task<BaseCommandResponse<bool>> Handle(SplitDocumentCommand request, CancellationToken cancellationToken)
        {
            var unitOfWork = unitOfWorkContext.GetUnitOfWork();

            // Only the first returned header is used, so all chosen codes are expected to sit in
            // one document. An empty result makes First() throw before anything is written.
            var doc = await unitOfWork.DocumentRepository.GetHeaderLiteByItemAsync(request.DocumentItemCodes);

            // The lite header supplies only the number and fiscal year for this query. The
            // articles themselves come from the query's Data.
            var existsDocumentRsp = await mediator.Send(new GetDocumentQuery()
            {
                IsNote = false,
                Number = doc.First().Number,
                FiscalYear = doc.First().FiscalYear
            }, cancellationToken);

            // Create runs before update, so the original still holds the chosen articles while the
            // new document is written. Both projections copy the same fields, mapping ReferenceTbl
            // to ReferenceTable and the four account codes into Account; a change to one should be
            // mirrored in the other. SubsidiaryAccountCode!.Value throws for an article that has
            // none. The update resends the header as read, with RequesterSystem Accounting and
            // only the articles whose codes are absent from the request.
            var document = existsDocumentRsp.Data;

            // New
            await mediator.Send(new CreateDocumentCommand()
            {
                FiscalYear = document.FiscalYear,
                Date = document.Date,
                Items = document.Items
                    .Where(x => request.DocumentItemCodes.Contains(x.Code))
                    .Select(x => new DocumentItemParamDto()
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
                        Account = new()
                        {
                            SubsidiaryCode = x.SubsidiaryAccountCode!.Value,
                            DetailCode = x.DetailAccountCode,
                            CostCenterCode = x.CostCenterAccountCode,
                            ProjectCode = x.ProjectAccountCode
                        }
                    })
            }, cancellationToken);

            // Update
            await mediator.Send(new UpdateDocumentCommand()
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
                Items = document.Items
                    .Where(x => request.DocumentItemCodes.Contains(x.Code).Not())
                    .Select(x => new DocumentItemParamDto()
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
                        Account = new()
                        {
                            SubsidiaryCode = x.SubsidiaryAccountCode!.Value,
                            DetailCode = x.DetailAccountCode,
                            CostCenterCode = x.CostCenterAccountCode,
                            ProjectCode = x.ProjectAccountCode
                        }
                    })
            }, cancellationToken);

            // Data is true and the message is fixed whenever neither send throws. The Data of the
            // create and update responses is not read.
            return new BaseCommandResponse<bool>()
            {
                Data = true,
                Message = translate.GetValue("عملیات تجزیه سند با موفقیت انجام شد")
            };
        }
    }
}
