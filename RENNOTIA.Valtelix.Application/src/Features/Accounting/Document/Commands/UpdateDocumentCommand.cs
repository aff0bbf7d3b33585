/*
 * Updates an accounting document and returns its number. It first loads the stored document by
 * fiscal year and current number, then takes one of three paths. A non-note document issued by
 * another system gets only its item summaries, tracking codes and daily code changed. A non-note
 * document from the requesting system is rebuilt with its items, saved and validated, and then its
 * attachments are synced. A note is deleted together with its attachments and created again as a
 * temporary document, so the returned number comes from that creation.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IApplicationService.Accounting;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Document;
using RENNOTIA.Valtelix.Application.Enums.Accounting;
using RENNOTIA.Valtelix.Application.Exceptions;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Accounting;
using RENNOTIA.Valtelix.Domain.Enums;
using RENNOTIA.Valtelix.Application.Features.Accounting.Document.Queries;
using RENNOTIA.Valtelix.Application.Features.Accounting.Core.Document;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.Document.Commands;

internal sealed partial class UpdateDocumentCommandHandler : IRequestHandler<UpdateDocumentCommand, BaseCommandResponse<long>>
{

    /// <summary>
    /// Validation failures in the full-edit path surface as ApplicationException after the document
    /// has already been saved.
    /// </summary>
    public async Task<BaseCommandResponse<long>> Handle(UpdateDocumentCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        // The IsNote flag makes the lookup search notes or regular documents according to the
        // document's current state.
        var documentQueryResult = await mediator.Send(new GetDocumentQuery
        {
            FiscalYear = request.FiscalYear, 
            Number = request.CurrentNumber,
            IsNote = request.CurrentState == DocumentState.Note
        });

        var document = documentQueryResult.Data;

        if (request.CurrentState != DocumentState.Note)
        {
            // A document issued by a different module than the requester may have only its
            // article-level fields changed, not its amounts or accounts.
            if (document!.IssuerSystem != request.RequesterSystem)
            {
                foreach (var item in request.Items)
                {
                    // An item with no Code passes 0 to the repository.
                    await unitOfWork.DocumentRepository.UpdateArticleAsync(
                        item.Code.GetValueOrDefault(),
                        item.Summary,
                        item.TrackingCode);
                }

                // A daily code of zero or less is treated as unchanged.
                if (request.DailyCode > 0)
                    await unitOfWork.DocumentRepository.UpdateDailyCodeAsync(request.DailyCode, request.CurrentNumber);

                return new BaseCommandResponse<long>
                {
                   
                    Data = request.CurrentNumber,
                    Message = translate.GetValue("ویرایش ریز سند با موفقیت انجام شد")
                };
            }

            #region Edit document

            // The current and new numbers are both passed, so an edit can renumber the document.
            var updateItem = new Domain.Entities.Accounting.Document(
                request.CurrentNumber,
                request.Number,
                request.DailyCode,
                request.ReferenceCode,
                request.Date.Date,
                request.Summary,
                request.FiscalYear);

            var baseCurrencyTypeDecimalCount = tokenHelper.LoginInfo.BaseCurrencyDecimalCount;

            request.Items
                ?.ToList()
                .ForEach(x =>
                {
                    // Rial amounts are rounded to the base currency's decimal count with
                    // Math.Round's default to-even rule. For example, with 2 decimals, 1234.567
                    // becomes 1234.57 and 0.125 becomes 0.12. Currency amounts are passed
                    // unrounded.
                    updateItem.AddItem(
                        x.Index,
                        x.Account.DetailCode,
                        x.Account.CostCenterCode,

                        x.Account.ProjectCode,
                        x.Account.SubsidiaryCode,
                        x.Summary,
                        Math.Round(x.Credit.ToDecimal(), baseCurrencyTypeDecimalCount),
                        Math.Round(x.Debit.ToDecimal(), baseCurrencyTypeDecimalCount),
                        x.TrackingCode,
                        x.TrackingDate,
                        x.CurrencyTypeCode,
                        x.CurrencyDebit.ToDecimal(),
                        x.CurrencyCredit.ToDecimal(),
                        x.ReferenceTable,
                        x.ReferenceKey,
                        x.Code);
                });
            #endregion

            // Both validations run after the save and look the document up by number, date and
            // fiscal year, so they check the stored state.
            await unitOfWork.DocumentRepository.UpdateAsync(updateItem);

            var balanceTypeErrors =
                await documentValidation.GetBalanceTypeOfSubsidiariesErrorsAsync(updateItem.Number, updateItem.Date, updateItem.FiscalYear);
            // All balance-type errors are combined into one exception message, one per line.
            if (balanceTypeErrors.Any()) throw new ApplicationException(balanceTypeErrors.Join("\n"));

            var detailAccountErrors =
                await documentValidation.GetDetailAccountMaxCreditErrorsAsync(updateItem);
            if (detailAccountErrors.Any()) throw new ApplicationException(detailAccountErrors.Join("\n"));

            // attachments
            if (request.RequesterSystem == SystemModule.Accounting) // only attachments of document
            {
                // The attachment owner key has the form "number;fiscalYear", for example "15;3".
                // It uses the new number, so attachments follow a renumbered document.
                await mediator.Send(new UpdateDocumentAttachmentCommand
                {
                    Attachments = request.Attachments,
                    Key = $"{updateItem.Number};{updateItem.FiscalYear}",
                    IsNote = false
                });
            }

            return new BaseCommandResponse<long>
            {
                Data = updateItem.Number,
                Message = string.Format(translate.GetValue("سند حسابداری شماره {0} با موفقیت ویرایش شد"),
                    updateItem.Number)
            };
        }
        

        #region Edit Note document

        // Collects the messages from the delete and create steps so that both can be reported.
        var responseMessages = new List<string>();

        // Works on a copy of the list, or an empty list when none was sent, so
        // CreateDocumentCommand always receives a list.
        var attachments = request.Attachments?.ToList() ?? new List<DTOs.General.Attachment.AttachmentCommandDto>();
        
        // load the stored data of existing attachments that are kept
        
        if (request.Attachments != null)
        {
            // Kept attachments sent without data get their stored content loaded here. The delete
            // below removes stored attachments, so this content would otherwise be lost when the
            // note is recreated.
            foreach (var attach in attachments)
            {
                if (attach.Data == null && attach.IsDeleted.Not() && attach.Code > 0)
                    attach.Data = await unitOfWork.AttachmentRepository.GetDataAsync(attach.Code.Value);
            }
        }

        // DeleteAttachment is true, so the note's stored attachments go with it; the list prepared
        // above is re-attached on creation.
        var deleteResult = await mediator.Send(new DeleteNoteDocumentCommand
        {
            Numbers = new long[] { request.CurrentNumber },
            FiscalYear = request.FiscalYear,
            DeleteAttachment = true
        }, cancellationToken);
        responseMessages.Add(deleteResult.Message);

        // Fiscal year, branch and type come from the loaded document rather than the request, and
        // the new document always starts in the Temp state.
        var result = await mediator.Send(new CreateDocumentCommand
        {
            Attachments = attachments,
            Items = request.Items,
            Date = request.Date,
            Summary = request.Summary,
            Number = request.Number,
            DailyCode = request.DailyCode,
            ReferenceCode = request.ReferenceCode,
            State = DocumentState.Temp,
            FiscalYear = document.FiscalYear,
            BranchCode = document.BranchCode,
            Type = document.Type,
            IssuerSystem = SystemModule.Accounting
        });
        responseMessages.Add(result.Message);

        #endregion

        // Both messages are joined with an HTML line break, delete first, then create.
        return new BaseCommandResponse<long>
        {
            Data = result.Data,
            Message = responseMessages.Join("<br />")
        };
    }
}

/// <summary>
/// CurrentNumber and CurrentState identify the stored document and choose the path, while the
/// inherited fields carry the new values. RequesterSystem is compared with the document's issuer
/// and also decides whether attachments are synced.
/// </summary>
public class UpdateDocumentCommand : DocumentParamDto, IRequest<BaseCommandResponse<long>>
{
    public string DateLocal { get; set; }
    public long CurrentNumber { get; set; }
    public DocumentState CurrentState { get; set; }
    public SystemModule RequesterSystem { get; set; }
}
