/*
 * Moves a set of accounting documents in the current fiscal year between the note, temporary and
 * certain states. The validator checks that the selected numbers are in the source state, that
 * certain documents are not referenced elsewhere, and that documents headed for note state pass
 * the other-system check. The handler then makes the change. Temp and certain swap with one bulk
 * repository call that sets or clears a flag. Moves into or out of note state reload each document
 * through GetDocumentQuery and resend its header, items and attachments as an update command
 * through the mediator.
 */
using System.Text.Json.Serialization;
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Document;
using RENNOTIA.Valtelix.Application.DTOs.General.Attachment;
using RENNOTIA.Valtelix.Application.Enums.Accounting;
using RENNOTIA.Valtelix.Application.Features.Accounting.Document.Queries;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Enums;
using MediatR;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.Document.Commands;

/// <summary>
/// Names the document numbers to convert and the source and target states; the handler acts on four
/// pairs of states.
/// </summary>
public class ChangeDocumentStateCommand : IRequest<BaseCommandResponse<bool>>
{
    public IEnumerable<long> Numbers { get; set; }
    /// <summary>
    /// States travel in JSON as their enum names rather than integers, for example "Temp" or
    /// "Certain".
    /// </summary>
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public DocumentState FromState { get; set; }
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public DocumentState ToState { get; set; }
}

internal sealed class ChangeDocumentStateCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate,
    ITokenHelper tokenHelper, IMediator mediator) : IRequestHandler<ChangeDocumentStateCommand, BaseCommandResponse<bool>>
{
    /// <summary>
    /// Each of the four transition checks compares both states, so at most one branch runs and sets
    /// the message; Data is set to true afterwards.
    /// </summary>
    public async Task<BaseCommandResponse<bool>> Handle(ChangeDocumentStateCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();
        //---
        var currentYear = tokenHelper.LoginInfo.CurrentYear.ToShort();
        var response = new BaseCommandResponse<bool>();
        //--
        if (request.FromState == DocumentState.Temp && request.ToState == DocumentState.Certain)
        {
            // Temp to certain is a single bulk call, so numbers [12, 15] go to
            // UpdateCertainStateAsync(true, [12, 15]) together rather than one per document.
            await unitOfWork.DocumentRepository.UpdateCertainStateAsync(true, request.Numbers!);
            response.Message = translate.ConvertTemporaryToDefinitiveDocumentOperationWasSuccessful;
        }
        //--
        if (request.FromState == DocumentState.Certain && request.ToState == DocumentState.Temp)
        {
            // The same bulk call with false returns certain documents to temporary.
            await unitOfWork.DocumentRepository.UpdateCertainStateAsync(false, request.Numbers!);
            response.Message = translate.ConvertDefinitiveToTemporaryDocumentOperationWasSuccessful;
        }
        //---
        if (request.FromState == DocumentState.Note && request.ToState == DocumentState.Temp)
        {
            // Note documents are converted one at a time, and each read and update is awaited
            // before the next number starts.
            foreach (var number in request.Numbers)
            {
                await UpdateDocumentAsync(number);
            }

            response.Message = translate.GetValue("عملیات تبدیل سند یادداشت به موقت با موفقیت انجام شد");
        }
        //---
        if (request.FromState == DocumentState.Temp && request.ToState == DocumentState.Note)
        {
            foreach (var number in request.Numbers)
            {
                await UpdateNoteDocumentAsync(number);
            }

            response.Message = translate.GetValue("عملیات تبدیل سند موقت به یادداشت با موفقیت انجام شد");
        }

        response.Data = true;
        return response;
    }

    /// <summary>
    /// Converts one note document to temporary. It reads the document as a note (IsNote true),
    /// copies every item and attachment into an UpdateDocumentCommand marked as currently in note
    /// state, and sends that command through the mediator.
    /// </summary>
    private async Task UpdateDocumentAsync(long number)
    {
        var currentFiscalYear = tokenHelper.LoginInfo.CurrentYear.ToShort();

        var query = new GetDocumentQuery()
        {
            FiscalYear = currentFiscalYear,
            Number = number,
            IsNote = true
        };

        // Data is taken as non-null, so a note document must exist for this year and number;
        // otherwise reading doc.Items throws.
        var doc = (await mediator.Send(query)).Data!;

        var list = new List<DocumentItemParamDto>();

        foreach (var item in doc.Items)
        {
            // Each item is copied field by field. SubsidiaryAccountCode must have a value, because
            // .Value on an empty nullable throws InvalidOperationException.
            list.Add(new DocumentItemParamDto()
            {
                Index = item.Index,
                Credit = item.Credit,
                Debit = item.Debit,
                CurrencyCredit = item.CurrencyCredit,
                CurrencyDebit = item.CurrencyDebit,
                CurrencyRate = item.CurrencyRate,
                CurrencyTypeCode = item.CurrencyTypeCode,
                Summary = item.Summary,
                TrackingCode = item.TrackingCode,
                TrackingDate = item.TrackingDate,
                Account = new DTOs.Accounting.Account.Params.AccountParamDto()
                {
                    SubsidiaryCode = item.SubsidiaryAccountCode!.Value,
                    DetailCode = item.DetailAccountCode,
                    CostCenterCode = item.CostCenterAccountCode,
                    ProjectCode = item.ProjectAccountCode
                }
            });
        }

        // Number and CurrentNumber are both the existing number, so the document keeps its number.
        // Attachments are resent with IsDeleted false, and the Select runs only when the command
        // enumerates them.
        var command = new UpdateDocumentCommand()
        {
            CurrentState = DocumentState.Note,
            CurrentNumber = number,
            FiscalYear = currentFiscalYear,
            Number = number,
            DailyCode = doc.DailyCode,
            Items = list,
            Date = doc.Date,
            ReferenceCode = doc.ReferenceCode,
            Summary = doc.Summary,
            RequesterSystem = SystemModule.Financial,
            Attachments = doc.Attachments.Select(x => new AttachmentCommandDto()
            {
                Code = x.Code,
                IsDeleted = false,
                FileName = x.FileName
            })
        };

        await mediator.Send(command);
    }

    /// <summary>
    /// Does the same as UpdateDocumentAsync in the other direction: reads the non-note document
    /// (IsNote false) and sends an UpdateNoteDocumentCommand whose CurrentState is Temp.
    /// </summary>
    private async Task UpdateNoteDocumentAsync(long number)
    {
        var currentFiscalYear = tokenHelper.LoginInfo.CurrentYear.ToShort();

        var query = new GetDocumentQuery()
        {
            FiscalYear = currentFiscalYear,
            Number = number,
            IsNote = false
        };

        var doc = (await mediator.Send(query)).Data!;

        var list = new List<DocumentItemParamDto>();

        foreach (var item in doc.Items)
        {
            list.Add(new DocumentItemParamDto()
            {
                Index = item.Index,
                Credit = item.Credit,
                Debit = item.Debit,
                CurrencyCredit = item.CurrencyCredit,
                CurrencyDebit = item.CurrencyDebit,
                CurrencyRate = item.CurrencyRate,
                CurrencyTypeCode = item.CurrencyTypeCode,
                Summary = item.Summary,
                TrackingCode = item.TrackingCode,
                TrackingDate = item.TrackingDate,
                Account = new DTOs.Accounting.Account.Params.AccountParamDto()
                {
                    SubsidiaryCode = item.SubsidiaryAccountCode!.Value,
                    DetailCode = item.DetailAccountCode,
                    CostCenterCode = item.CostCenterAccountCode,
                    ProjectCode = item.ProjectAccountCode
                }
            });
        }

        // The field mapping matches the note-to-temporary path; only the command type and
        // CurrentState differ.
        var command = new UpdateNoteDocumentCommand()
        {
            CurrentState = DocumentState.Temp,
            CurrentNumber = number,
            FiscalYear = currentFiscalYear,
            Number = number,
            DailyCode = doc.DailyCode,
            Items = list,
            Date = doc.Date,
            ReferenceCode = doc.ReferenceCode,
            Summary = doc.Summary,
            RequesterSystem = SystemModule.Financial,
            Attachments = doc.Attachments.Select(x => new AttachmentCommandDto()
            {
                Code = x.Code,
                IsDeleted = false,
                FileName = x.FileName
            })
        };

        await mediator.Send(command);
    }
}

/// <summary>
/// FromState and ToState rules apply independently, so a certain-to-note request would get both the
/// certain checks and the note check.
/// </summary>
public sealed class ChangeDocumentStateCommandValidator : AbstractValidator<ChangeDocumentStateCommand>
{
    public ChangeDocumentStateCommandValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate,
        ITokenHelper tokenHelper)
    {
        // The unit of work and fiscal year are captured once, when the validator is built, and
        // every rule below reuses them.
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();
        var fiscalYear = tokenHelper.LoginInfo.CurrentYear.ToShort();

        // An empty or missing list of numbers fails here with its own message.
        RuleFor(c => c.Numbers).NotEmpty().WithMessage(translate.NoDocumentSelectedForConversion);

        // Each When block adds its rule only for the matching source state. The repository returns
        // one boolean for the whole list, so a single stray document fails the request.
        When(c => c.FromState == DocumentState.Note, () =>
        {
            RuleFor(c => c).CustomAsync(async (c, context, token) =>
            {
                var isNoteState = await unitOfWork.DocumentRepository.IsInNoteStateAsync(c.Numbers);
                //----
                if (isNoteState.Not())
                {
                    context.AddFailure(translate.NotAllSelectedDocumentsAreInNoteStatus);
                }
            });
        });

        When(c => c.FromState == DocumentState.Temp, () =>
        {
            RuleFor(c => c).CustomAsync(async (c, context, token) =>
            {
                var isTempState = await unitOfWork.DocumentRepository.IsInTempStateAsync(c.Numbers);
                //----
                if (isTempState.Not())
                {
                    context.AddFailure(translate.NotAllSelectedDocumentsAreInTemporaryStatus);
                }
            });
        });

        When(c => c.FromState == DocumentState.Certain, () =>
        {
            RuleFor(c => c).CustomAsync(async (c, context, token) =>
            {
                var isCertainState = await unitOfWork.DocumentRepository.IsInCertainStateAsync(c.Numbers);
                //----
                if (isCertainState.Not())
                {
                    context.AddFailure(translate.NotAllSelectedDocumentsAreInDefinitiveStatus);
                }

                // Certain documents that other documents reference cannot be moved back. The count
                // fills the format string; for example, 3 referenced documents puts 3 into the
                // message. Both failures can be reported together, because the state check does
                // not return early.
                var count = await unitOfWork.DocumentRepository.GetReferencedDocumentCountAsync(fiscalYear, c.Numbers);
                if (count > 0)
                {
                    context.AddFailure(string.Format(translate.Format_NumberOf_DocumentsUsedInReferenceDocuments_ReturnOfDefinitiveImpossible, count));
                }
            });
        });

        // Fails when the repository reports documents from another system among these numbers for
        // the fiscal year.
        When(c => c.ToState == DocumentState.Note, () =>
        {
            RuleFor(c => c).CustomAsync(async (c, context, token) =>
            {
                var otherSystem = await unitOfWork.DocumentRepository.IsExistsFromOtherSystemAsync(fiscalYear, c.Numbers);
                //----
                if (otherSystem)
                {
                    context.AddFailure(translate.ImpossibleConvertDocumentFromSystemsOtherThanAccountingToNote);
                }
            });
        });
    }
}
