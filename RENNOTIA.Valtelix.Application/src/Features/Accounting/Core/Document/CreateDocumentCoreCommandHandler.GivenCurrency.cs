/*
 * Creates an accounting document from a request. The handler builds the domain entity and its
 * items, rounding base-currency amounts to the login's decimal count, and inserts it through the
 * unit of work. It then runs two validations that each throw on any error. Next it sends one
 * attachment-creation command per kept attachment, and finally returns the document number with a
 * message chosen by state.
 */
using System.Text.Json.Serialization;
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Document;
using RENNOTIA.Valtelix.Application.DTOs.General.Attachment;
using RENNOTIA.Valtelix.Application.Enums.Accounting;
using RENNOTIA.Valtelix.Application.Features.General.Attachment.Commands;
using RENNOTIA.Valtelix.Application.Contracts.IApplicationService.Accounting;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Enums;
using RENNOTIA.Valtelix.Domain.Entities.Accounting;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.Core.Document;

public class CreateDocumentCommand : DocumentParamDto, IRequest<BaseCommandResponse<long>>
{
    /// <summary>
    /// IssuerSystem is read and written in JSON as the enum member name rather than its number.
    /// </summary>
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public SystemModule IssuerSystem { get; set; }
    public DocumentState State { get; set; }
}

internal sealed class CreateDocumentCoreCommandHandler(
    IUnitOfWorkContext unitOfWorkContext,
    ITranslate translate,
    ITokenHelper tokenHelper,
    IMediator mediator,
    IDocumentValidation documentValidation)
    : IRequestHandler<CreateDocumentCommand, BaseCommandResponse<long>>
{
    #region properties

    private readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;
    private readonly ITranslate _translate = translate;
    private readonly ITokenHelper _tokenHelper = tokenHelper;
    private readonly IMediator _mediator = mediator;
    private readonly IDocumentValidation _documentValidation = documentValidation;

    #endregion

    public async Task<BaseCommandResponse<long>> Handle(CreateDocumentCommand request, CancellationToken cancellationToken)
    {
        var baseCurrencyCode = _tokenHelper.LoginInfo.BaseCurrencyCode;
        // Decimal count used below to round each item's base-currency debit and credit.
        var baseCurrencyTypeDecimalCount = _tokenHelper.LoginInfo.BaseCurrencyDecimalCount;
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // Date.Date drops the time of day; State is cast to short and Type to long for the entity
        // constructor.
        var entity = new Domain.Entities.Accounting.Document(
            request.IssuerSystem,
            request.FiscalYear,
            request.Number,
            request.DailyCode,
            request.ReferenceCode,
            request.Date.Date,
            request.Summary,
            request.IssuerUsername,
            (short)request.State,
            (long)request.Type,
            branchCode: request.BranchCode);

        // A null Items list adds no items. Base debit and credit are rounded, e.g. 10.456 with two
        // decimals becomes 10.46, while currency debit and credit pass through unrounded.
        request.Items?.ToList().ForEach(x => entity.AddItem(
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
            x.ReferenceKey
        ));

        // The insert comes before both validations; an error thrown after this point ends the
        // handler before attachments are sent or a response is built.
        await unitOfWork.DocumentRepository.InsertAsync(entity);

        #region Validation

        // Subsidiary balance-type errors are looked up by the entity's number, date and fiscal
        // year, then joined with newlines into one exception message.
        var balanceTypeErrors = await _documentValidation.GetBalanceTypeOfSubsidiariesErrorsAsync(entity.Number, entity.Date, entity.FiscalYear);

        if (balanceTypeErrors.Any())
            throw new ApplicationException(balanceTypeErrors.Join("\n"));

        #endregion

        // For Detail Account Max Credit Validation
        var detailAccountMaxCreditValidationErrors = await _documentValidation.GetDetailAccountMaxCreditErrorsAsync(entity);

        // Same pattern as above, for the detail accounts' maximum-credit errors.
        if (detailAccountMaxCreditValidationErrors.Any())
            throw new ApplicationException(detailAccountMaxCreditValidationErrors.Join("\n"));

        // save attachment
        var attachments = request.Attachments
            ?.Where(x => !x.IsDeleted && x.Data is { Length: > 0 })
            .ToList();

        // Only attachments that are not deleted and carry non-empty data are kept; a null
        // Attachments list skips this block.
        if (attachments != null)
        {
            foreach (var x in attachments)
            {
                // Each command is awaited in turn. The key joins number and fiscal year, e.g. 15
                // and 1402 give "15;1402", and IsNote is true only for the Note state.
                await _mediator.Send(new CreateAttachmentCommand
                {
                    Data = x.Data,
                    FileName = x.FileName,
                    IsNote = request.State == DocumentState.Note,
                    IssuerSystem = request.IssuerSystem,
                    Key = $"{request.Number};{request.FiscalYear}"
                });
            }
        }

        // Temp and Certain states get a translated format string filled with the number; any other
        // state, Note included, gets an empty message.
        var result = new BaseCommandResponse<long>
        {
            Data = entity.Number,
            Message = request.State switch
            {
                DocumentState.Temp => string.Format(_translate.GetValue("سند حسابداری به شماره {0} به صورت موقت با موفقیت ثبت شد"), entity.Number),
                DocumentState.Certain => string.Format(_translate.GetValue("سند حسابداری به شماره {0} به صورت قطعی با موفقیت ثبت شد"), entity.Number),
                _ => ""
            }
        };
        return result;
    }
}
