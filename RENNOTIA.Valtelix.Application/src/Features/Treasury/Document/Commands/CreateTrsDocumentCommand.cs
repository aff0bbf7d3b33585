/*
 * Issues a new treasury document from a list of items and, unless the subsystem opts out, a
 * matching accounting voucher. Each item becomes a domain item: its cheque data is copied into
 * DTOs, its from and to sides get account codes from GetAccountQuery, and its summary is built
 * from the operation type and side names. The document is then inserted, posted through
 * CreateTrsAccDocumentCommand, optionally auto-confirmed by a stored setting, and logged. The
 * validator checks number uniqueness and a monthly document count limit.
 */
using FluentValidation;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Account;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Document;
using RENNOTIA.Valtelix.Application.Enums.Sale;
using RENNOTIA.Valtelix.Application.Features.General.KeyValue.Queries;
using RENNOTIA.Valtelix.Application.Features.Accounting.Account.Query;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.Utils;
using RENNOTIA.Valtelix.Domain.Dtos.Treasury;
using RENNOTIA.Valtelix.Domain.Entities.Treasury.DocumentAggregate;
using RENNOTIA.Valtelix.Domain.Enums;
using RENNOTIA.Valtelix.Domain.Enums.Treasury;
using RENNOTIA.Valtelix.Domain.ValueObjects;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Document.Commands;

public class CreateTrsDocumentCommand : TreasuryDocumentParamDto, IRequest<BaseCommandResponse<long>>
{
    /// <summary>
    /// Hides the inherited Serial with a nullable one, so a caller may leave the serial unset and
    /// the entity receives null.
    /// </summary>
    public new long? Serial { get; set; }
    public ShopSystemType? SubSystem { get; set; }
}

internal sealed partial class CreateTrsDocumentCommandHandler
    : IRequestHandler<CreateTrsDocumentCommand, BaseCommandResponse<long>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;
    private readonly IMediator _mediator;
    private readonly ITokenHelper _tokenHelper;

    /// <summary>
    /// Read once from the login info when the handler is built; items without their own currency
    /// type fall back to it.
    /// </summary>
    private readonly long _baseCurrencyTypeCode;

    public CreateTrsDocumentCommandHandler(IUnitOfWorkContext unitOfWorkContext,
        ITranslate translate, IMediator mediator, ITokenHelper tokenHelper)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
        _mediator = mediator;
        _tokenHelper = tokenHelper;

        _baseCurrencyTypeCode = _tokenHelper.LoginInfo.BaseCurrencyCode;
    }

    public async Task<BaseCommandResponse<long>> Handle(CreateTrsDocumentCommand request,
        CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // Only the Meldevik and Melroria subsystems skip the accounting voucher; a null SubSystem still
        // gets one.
        var hasAcc = request.SubSystem is not (ShopSystemType.Meldevik or ShopSystemType.Melroria);

        string messages = "";
        // The voucher number starts as null and is set only after the voucher is created below.
        // The fiscal year and issuing user come from the login info, not the request.
        TreasuryDocument entity = new(
            date: request.Date,
            fiscalYear: _tokenHelper.LoginInfo.CurrentYear.ToShort(),
            summary: request.Summary,
            issuerUserCode: _tokenHelper.LoginInfo.UserCode.ToInt(),
            serial: request.Serial,
            number: request.Number,
            accDocumentNumber: null,
            type: request.Type,
            subSystem: (byte?)request.SubSystem
        );

        foreach (var item in request.Items)
        {
            // The same article text goes on the item, while each cheque keeps its own summary or
            // falls back to the item's raw summary.
            var summary = GetTrsArticleSummary(item.TrsOperationType, item.From, item.To, item.Summary);
            ChequeInDto? chequeIn = null;
            ChequeOutDto? chequeOut = null;

            if (item.ChequeIn is not null)
            {
                chequeIn = new ChequeInDto()
                {
                    BankName = item.ChequeIn.BankName,
                    Code = item.ChequeIn.Code,
                    CorrespondentCode = item.ChequeIn.CorrespondentCode,
                    Date = item.ChequeIn.Date,
                    Number = item.ChequeIn.Number,
                    SayadId = item.ChequeIn.SayadId,
                    Type = (int?)item.ChequeIn.Type,
                    PhoneNo = item.ChequeIn.PhoneNo,
                    Summary = item.ChequeIn.Summary ?? item.Summary,
                    IsBounced = item.ChequeIn.IsBounced
                };

            }

            if (item.ChequeOut is not null)
                chequeOut = new ChequeOutDto()
                {
                    Code = item.ChequeOut.Code,
                    CorrespondentCode = item.ChequeOut.CorrespondentCode,
                    Date = item.ChequeOut.Date,
                    Number = item.ChequeOut.Number,
                    SayadId = item.ChequeOut.SayadId,
                    Type = (int?)item.ChequeOut.Type,
                    ChequeBookCode = item.ChequeOut.ChequeBookCode,
                    Summary = item.ChequeOut.Summary ?? item.Summary
                };

            AccountDto? fromAccount = null;
            AccountDto? toAccount = null;

            // Account codes are looked up only for a side with a positive subsidiary code. For
            // zero or a negative code, the side's account fields stay null on its AssignorDto.
            if (item.From.SubsidiaryCode > 0)
                fromAccount = await GetAccountAsync(new List<long?>
                {
                    item.From.DetailCode,
                    item.From.CostCenterCode,
                    item.From.ProjectCode
                }, item.From.SubsidiaryCode);

            if (item.To.SubsidiaryCode > 0)
                toAccount = await GetAccountAsync(new List<long?>
                {
                    item.To.DetailCode,
                    item.To.CostCenterCode,
                    item.To.ProjectCode
                }, item.To.SubsidiaryCode);

            // Every item is added with code -1 and a Currency whose type is the item's own or the
            // login's base currency. For example, a null CurrencyTypeCode with base code 1 yields
            // currency type 1 at the item's rate.
            entity.AddItem(
                trsOperationType: item.TrsOperationType,
                from: new AssignorDto()
                {
                    Type = item.From.Type,
                    Code = item.From.Code,
                    Name = item.From.Name,
                    SubsidiaryCode = fromAccount?.SubsidiaryCode,
                    DetailCode = fromAccount?.DetailCode,
                    CostCenterCode = fromAccount?.CostCenterCode,
                    ProjectCode = fromAccount?.ProjectCode
                },
                to: new AssignorDto()
                {
                    Type = item.To.Type,
                    Code = item.To.Code,
                    Name = item.To.Name,
                    SubsidiaryCode = toAccount?.SubsidiaryCode,
                    DetailCode = toAccount?.DetailCode,
                    CostCenterCode = toAccount?.CostCenterCode,
                    ProjectCode = toAccount?.ProjectCode
                },
                summary: summary,
                amount: item.Amount,
                currency: new Currency(rate: item.CurrencyRate,
                    currencyTypeCode: item.CurrencyTypeCode ?? _baseCurrencyTypeCode),
                commission: item.Commission,
                baseCode: item.BaseCode,
                trackingCode: item.TrackingCode,
                chequeIn: chequeIn,
                chequeOut: chequeOut,
                code: -1,
                trackingDate: item.TrackingDate,
                cashFlowCode: item.CashFlowCode
            );
        }
        

        // The insert must come first, because the voucher, voucher link, confirmation and log
        // below all use entity.Serial, and the message reads entity.Number.
        await unitOfWork.TreasuryDocumentRepository.InsertAsync(entity);
        // The message text is a translation key with a {0} slot, filled with the document number.
        // The voucher message is appended after an HTML line break.
        messages = string.Format(_translate.GetValue("سند خزانه با شماره {0} صادر شد"), entity.Number);

        if (hasAcc)
        {
            // The entity was just built with no voucher number, so CreateTrsAccDocumentCommand
            // takes its create path and returns the new voucher number.
            long accDocumentNumber = await InsertAccDocumentAsync(entity, request.IssuerSystem);

            // Stores that number on the treasury document, so a later CreateTrsAccDocumentCommand
            // for it updates this voucher instead of creating another.
            await unitOfWork.TreasuryDocumentRepository.UpdateAccDocumentNumberAsync(entity.Serial, accDocumentNumber);

            messages += "<br />" + string.Format(_translate.GetValue("سند حسابداری با شماره {0} صادر شد"),
                accDocumentNumber);
        }

        // A stored key-value setting, read as a boolean that defaults to false, decides whether
        // the new document is confirmed at once. Confirmation uses the same repository call as
        // ChangeTrsDocumentStateCommand.
        if (( await _mediator.Send(new GetKeyValueQuery() { Key = "TreasuryAutoGateeSanad" }, cancellationToken) ).Data.ToBool(false))
        {
            await unitOfWork.TreasuryDocumentRepository.UpdateStateAsync(new[] { entity.Serial }, true);
        }
        // The log entry is written last, with action "Ins" and the serial as its reference,
        // whether or not a voucher or confirmation happened.
        await unitOfWork.TreasuryDocumentRepository.InsertLogAsync(
            _translate.GetValue("ایجاد سند خزانه"), "Ins", entity.Serial.ToString());

        return new BaseCommandResponse<long>
        {
            Data = entity.Serial,
            Message = messages
        };
    }

    /// <summary>
    /// A null issuer system falls back to the treasury module, and only the new voucher's number is
    /// taken from the response.
    /// </summary>
    private async Task<long> InsertAccDocumentAsync(TreasuryDocument entity, SystemModule? issuerSystem)
    {
        return (await _mediator.Send(new CreateTrsAccDocumentCommand
        {
            Document = entity,
            IssuerSystem = issuerSystem ?? SystemModule.Trs
        })).Data;
    }

    /// <summary>
    /// Resolves the account for one side of an item from its subsidiary code and its lower-level
    /// codes, returning the response's Data as is.
    /// </summary>
    private async Task<AccountDto> GetAccountAsync(IEnumerable<long?> details, long subsidiary)
    {
        return ( await _mediator.Send(new GetAccountQuery
        {
            SubsidiaryAccountCode = subsidiary,
            FourthLevelAccountCodes = details
        }) ).Data;
    }

    /// <summary>
    /// The item's summary: the operation type's name, the names of both sides and the item's own
    /// summary, leaving out the parts that are empty.
    /// </summary>
    private string GetTrsArticleSummary(TrsOperationType trsOperationType, AssignorCommandDto? from,
        AssignorCommandDto? to, string? summary)
    {
        // Null or empty parts are dropped before joining with spaces. For example, an operation
        // type with no listed name, from named A, no to side and summary B gives "A B".
        return string.Join(" ", new[] { GetOperationTypeName(trsOperationType), from?.Name, to?.Name, summary }
            .Where(x => x.IsNotEmpty()));
    }

    private string GetOperationTypeName(TrsOperationType trsOperationType)
    {
        // Each listed operation type maps to a translated label; every other type yields an empty
        // string, which GetTrsArticleSummary then leaves out.
        return trsOperationType switch
        {
            TrsOperationType.AssignChequeToBank => _translate.GetValue("واگذار چک به بانک"),
            TrsOperationType.CheckOut_InFavorOf_Cancel => _translate.GetValue("ابطال چک پرداختی"),
            TrsOperationType.CheckOut_InFavorOf_ReceiveNotice => _translate.GetValue("اعلام وصول چک پرداختی"),
            TrsOperationType.AssignedCheque_To_InFavorOf => _translate.GetValue("اعلام وصول چک در جریان وصول"),
            TrsOperationType.ReceiveChequeViaBank => _translate.GetValue("وصول مستقیم چک به بانک"),
            TrsOperationType.ReturnChequeToCashbox => _translate.GetValue("برگشت چک به صندوق"),
            TrsOperationType.ReceiveChequeViaCashbox => _translate.GetValue("وصول مستقیم چک به صندوق"),
            TrsOperationType.PayChequeToAccount => _translate.GetValue("خرج چک به طرف حساب"),
            TrsOperationType.ReturnChequeToTheCheckowner => _translate.GetValue("استرداد به صاحب چک"),
            TrsOperationType.CheckOut_InFavorOf_Return => _translate.GetValue("استرداد چک پرداختی"),
            TrsOperationType.TransferCheque => _translate.GetValue("انتقال چک بین صندوق ها"),
            _ => ""
        };
    }
}

/// <summary>
/// Runs the shared treasury document rules through Include, then two checks against stored
/// documents. Each failing check adds its own failure, so a request can fail both at once.
/// </summary>
public sealed class CreateTrsDocumentCommandValidator : AbstractValidator<CreateTrsDocumentCommand>
{
    public CreateTrsDocumentCommandValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate,
        ITokenHelper tokenHelper)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        Include(new TreasuryDocumentCommandValidator(unitOfWorkContext, translate, tokenHelper));

        RuleFor(c => c).CustomAsync(async (c, context, token) =>
        {
            // Number uniqueness is checked only when the request gives a number; a null number
            // skips the check.
            if (c.Number is not null && await unitOfWork.TreasuryDocumentRepository.IsNumberExistsAsync(c.Number.Value))
                context.AddFailure(translate.DocumentNumberIsDuplicate);

            // The limit counts documents inside the Persian-calendar month of the request's date.
            // Because the test is greater than or equal, a limit of 50 with 50 documents already
            // in that month rejects the new one.
            var localDate = c.Date.GetPersianDate();
            var (start, end) = localDate.GetDateOfMonth();
            if (await unitOfWork.TreasuryDocumentRepository.GetCountAsync(start, end) >=
                tokenHelper.LoginInfo.DpCountLimit)
            {
                context.AddFailure(translate.MaxDocCountLimit);
            }
        });
    }
}
