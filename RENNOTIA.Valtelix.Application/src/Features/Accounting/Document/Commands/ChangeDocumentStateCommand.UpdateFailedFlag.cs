/*
 * Switches accounting documents between the temporary, definitive and note states, in the Temp,
 * Certain and Note pairs handled below. Temp and Certain are swapped for all numbers in one
 * repository call. Moving to or from Note instead reloads each document through GetDocumentQuery
 * and resends its header and items as an UpdateDocumentCommand. The handler field _updateFailed
 * carries the result of each per-document update back to Handle, which turns it into the response.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Document;
using RENNOTIA.Valtelix.Application.Enums.Accounting;
using RENNOTIA.Valtelix.Application.Features.Accounting.Document.Queries;
using RENNOTIA.Valtelix.Application.Responses;
using System.Text.Json.Serialization;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.Document.Commands;
public class ChangeDocumentStateCommand : IRequest<BaseCommandResponse<bool>>
{
    /// <summary>
    /// Document numbers to convert; the validator rejects an empty sequence before the handler
    /// runs.
    /// </summary>
    public IEnumerable<long> Numbers { get; set; }
    /// <summary>
    /// Serialized as the enum member name rather than its integer value.
    /// </summary>
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public DocumentState FromState { get; set; }
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public DocumentState ToState { get; set; }
}

internal sealed class ChangeDocumentStateCommandHandler : IRequestHandler<ChangeDocumentStateCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;
    private readonly ITokenHelper _tokenHelper;
    private readonly IMediator _mediator;
    /// <summary>
    /// Shared between Handle and UpdateDocumentAsync; Handle resets it on every call so a failure
    /// from an earlier request does not leak into this one.
    /// </summary>
    private bool _updateFailed;
    public ChangeDocumentStateCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, ITokenHelper tokenHelper, IMediator mediator)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
        _tokenHelper = tokenHelper;
        _mediator = mediator;
    }

    public async Task<BaseCommandResponse<bool>> Handle(ChangeDocumentStateCommand request, CancellationToken cancellationToken)
    {
        IUnitOfWork unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        BaseCommandResponse<bool> response = new();
        _updateFailed = false;

        // Only the four FromState/ToState pairs below do any work. Any other pair leaves Message
        // unassigned here and Data true, because the flag stays false.
        if (request.FromState is DocumentState.Temp && request.ToState is DocumentState.Certain)
        {
            await unitOfWork.DocumentRepository.UpdateCertainStateAsync(true, request.Numbers);
            response.Message = _translate.ConvertTemporaryToDefinitiveDocumentOperationWasSuccessful;
        }

        if (request.FromState is DocumentState.Certain && request.ToState is DocumentState.Temp)
        {
            await unitOfWork.DocumentRepository.UpdateCertainStateAsync(false, request.Numbers);
            response.Message = _translate.ConvertDefinitiveToTemporaryDocumentOperationWasSuccessful;
        }

        if (request.FromState is DocumentState.Note && request.ToState is DocumentState.Temp)
        {
            // Numbers [5, 6, 7] where 6 fails: 5 and 7 are still updated, no success message is
            // set, and Data ends false.
            foreach (long number in request.Numbers)
            {
                await UpdateDocumentAsync(number, true);
            }
            if (!_updateFailed)
                response.Message = _translate.GetValue("عملیات تبدیل سند یادداشت به موقت با موفقیت انجام شد");
        }

        if (request.FromState is DocumentState.Temp && request.ToState is DocumentState.Note)
        {
            foreach (long number in request.Numbers)
            {
                await UpdateDocumentAsync(number, false);
            }
            if (!_updateFailed)
                response.Message = _translate.GetValue("عملیات تبدیل سند موقت به یادداشت با موفقیت انجام شد");
        }

        // One failed document anywhere makes the whole response false; the bulk Temp/Certain
        // branches never set the flag.
        response.Data = !_updateFailed;
        return response;
    }

    private async Task UpdateDocumentAsync(long number, bool isNote)
    {
        // The fiscal year comes from the logged-in user's token, not from the request, so every
        // number is looked up in the current year.
        short fiscalYear = _tokenHelper.LoginInfo.CurrentYear.ToShort();
        var document = (await _mediator.Send(new GetDocumentQuery()
        {
            FiscalYear = fiscalYear,
            Number = number,
            IsNote = isNote
        })).Data;

        // Rebuilds each item as an update parameter, copying amounts, currency fields, tracking
        // data and account codes unchanged.
        List<DocumentItemParamDto> itemParams = [];
        foreach (var item in document.Items)
        {
            itemParams.Add(new()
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
                Account = new()
                {
                    SubsidiaryCode = item.SubsidiaryAccountCode.Value,
                    DetailCode = item.DetailAccountCode,
                    CostCenterCode = item.CostCenterAccountCode,
                    ProjectCode = item.ProjectAccountCode
                },

            });
        }

        UpdateDocumentCommand command = new()
        {
            CurrentState = isNote ? DocumentState.Note : DocumentState.Temp,
            CurrentNumber = number,
            Items = itemParams,
            Date = document.Date,
            ReferenceCode = document.ReferenceCode,
            Summary = document.Summary,
            RequesterSystem = Domain.Enums.SystemModule.AccountingInputSystem
        };
        // A failed update is recorded, but it does not stop the remaining numbers.
        var updateResponse = await _mediator.Send(command);
        // The flag is only ever set to true here and is never cleared inside the loop.
        if (updateResponse.Error)
            _updateFailed = true;
    }
}
