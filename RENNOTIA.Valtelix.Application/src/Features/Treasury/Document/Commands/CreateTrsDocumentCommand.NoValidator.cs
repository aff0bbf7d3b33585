/*
 * Turns a create request into a stored treasury document, with an accounting voucher when the
 * subsystem calls for one. Handle builds a TreasuryDocument from login info and the request. For
 * each item it converts the cheques, resolves the from and to accounts through GetAccountQuery,
 * and adds the item as an article. After inserting the document it may issue a voucher through
 * CreateTrsAccDocumentCommand, store the voucher number on the document, update its state from a
 * key-value setting and write a log entry. It returns the new serial with the issued messages
 * joined by an HTML line break.
 */
using FluentValidation;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Account;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Document;
using RENNOTIA.Valtelix.Application.Enums.Sale;
using RENNOTIA.Valtelix.Application.Features.Accounting.Account.Query;
using RENNOTIA.Valtelix.Application.Features.General.KeyValue.Queries;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.Utils;
using RENNOTIA.Valtelix.Domain.Dtos.Treasury;
using RENNOTIA.Valtelix.Domain.Entities.Treasury.DocumentAggregate;
using RENNOTIA.Valtelix.Domain.Enums;
using RENNOTIA.Valtelix.Domain.Enums.Treasury;
using RENNOTIA.Valtelix.Domain.ValueObjects;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Document.Commands;

/// <summary>
/// Reuses the fields of TreasuryDocumentParamDto and adds an optional Serial, passed to the entity
/// constructor, and an optional SubSystem, which decides whether a voucher is issued.
/// </summary>
public class CreateTrsDocumentCommand : TreasuryDocumentParamDto, IRequest<BaseCommandResponse<long>>
{
    public long? Serial { get; set; }

    public ShopSystemType? SubSystem { get; set; }
}

internal sealed partial class CreateTrsDocumentCommandHandler : IRequestHandler<CreateTrsDocumentCommand, BaseCommandResponse<long>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    private readonly ITranslate _translate;

    private readonly IMediator _mediator;

    private readonly ITokenHelper _tokenHelper;

    /// <summary>
    /// Read once from the login info when the handler is built; each item without its own
    /// CurrencyTypeCode is priced in this currency.
    /// </summary>
    private readonly long _baseCurrencyTypeCode;

    public CreateTrsDocumentCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, IMediator mediator, ITokenHelper tokenHelper)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
        _mediator = mediator;
        _tokenHelper = tokenHelper;
        _baseCurrencyTypeCode = _tokenHelper.LoginInfo.BaseCurrencyCode;
    }

    public async Task<BaseCommandResponse<long>> Handle(CreateTrsDocumentCommand request, CancellationToken cancellationToken)
    {
        IUnitOfWork unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        // Accounting vouchers are issued for every subsystem except Meldevik and Melroria; a null
        // SubSystem counts as needing one.
        bool hasAcc = request.SubSystem != ShopSystemType.Meldevik && request.SubSystem != ShopSystemType.Melroria;
        string messages = "";
        // Fiscal year and issuing user come from the login token rather than the request;
        // SubSystem is stored as its byte value, or null when absent.
        TreasuryDocument entity = new TreasuryDocument(request.Date, _tokenHelper.LoginInfo.CurrentYear.ToShort(-1), request.Summary, _tokenHelper.LoginInfo.UserCode.ToInt(-1), request.Serial, request.Number, null, request.Type, (byte?)request.SubSystem);
        foreach (TreasuryDocumentItemCommandDto item in request.Items)
        {
            string summary = GetTrsArticleSummary(item.TrsOperationType, item.From, item.To, item.Summary);
            ChequeInDto chequeIn = null;
            ChequeOutDto chequeOut = null;
            // Cheque data is copied field by field, with Type stored as int; a cheque with no
            // summary of its own takes the item's summary. Only incoming cheques carry bank name,
            // bounce flag and phone, and only outgoing ones carry a cheque book code.
            if (item.ChequeIn != null)
            {
                chequeIn = new ChequeInDto
                {
                    Code = item.ChequeIn.Code,
                    CorrespondentCode = item.ChequeIn.CorrespondentCode,
                    Date = item.ChequeIn.Date,
                    Number = item.ChequeIn.Number,
                    SayadId = item.ChequeIn.SayadId,
                    Type = (int)item.ChequeIn.Type,
                    Summary = item.ChequeIn.Summary ?? item.Summary,
                    BankName = item.ChequeIn.BankName,
                    IsBounced = item.ChequeIn.IsBounced,
                    PhoneNo = item.ChequeIn.PhoneNo
                };
            }
            if (item.ChequeOut != null)
            {
                chequeOut = new ChequeOutDto
                {
                    Code = item.ChequeOut.Code,
                    CorrespondentCode = item.ChequeOut.CorrespondentCode,
                    Date = item.ChequeOut.Date,
                    Number = item.ChequeOut.Number,
                    SayadId = item.ChequeOut.SayadId,
                    Type = (int)item.ChequeOut.Type,
                    Summary = item.ChequeOut.Summary ?? item.Summary,
                    ChequeBookCode = item.ChequeOut.ChequeBookCode
                };
            }
            AccountDto fromAccount = null;
            AccountDto toAccount = null;
            // An account is looked up only for a party with a positive SubsidiaryCode; for zero or
            // negative codes the assignor's account fields stay null. Detail, cost center and
            // project codes are sent, in that order, as the fourth-level codes.
            if (item.From.SubsidiaryCode > 0)
            {
                fromAccount = await GetAccountAsync(new long?[3] { item.From.DetailCode, item.From.CostCenterCode, item.From.ProjectCode }, item.From.SubsidiaryCode);
            }
            if (item.To.SubsidiaryCode > 0)
            {
                toAccount = await GetAccountAsync(new long?[3] { item.To.DetailCode, item.To.CostCenterCode, item.To.ProjectCode }, item.To.SubsidiaryCode);
            }
            TreasuryDocument treasuryDocument = entity;
            TrsOperationType trsOperationType = item.TrsOperationType;
            // The assignor's account codes come from the looked-up account, not from the item.
            AssignorDto from = new AssignorDto
            {
                Type = item.From.Type,
                Code = item.From.Code,
                Name = item.From.Name,
                SubsidiaryCode = fromAccount?.SubsidiaryCode,
                DetailCode = fromAccount?.DetailCode,
                CostCenterCode = fromAccount?.CostCenterCode,
                ProjectCode = fromAccount?.ProjectCode
            };
            AssignorDto to = new AssignorDto
            {
                Type = item.To.Type,
                Code = item.To.Code,
                Name = item.To.Name,
                SubsidiaryCode = toAccount?.SubsidiaryCode,
                DetailCode = toAccount?.DetailCode,
                CostCenterCode = toAccount?.CostCenterCode,
                ProjectCode = toAccount?.ProjectCode
            };
            string summary2 = summary;
            decimal amount = item.Amount;
            decimal? rate = item.CurrencyRate;
            long? currencyTypeCode = item.CurrencyTypeCode;
            // A missing CurrencyTypeCode falls back to the base currency read in the constructor;
            // the rate is passed through as given, null included.
            treasuryDocument.AddItem(trsOperationType, from, to, summary2, amount, new Currency(rate, currencyTypeCode ?? _baseCurrencyTypeCode), item.Commission, item.BaseCode, item.TrackingCode, chequeIn, chequeOut, -1L, item.TrackingDate, item.CashFlowCode);
            chequeIn = null;
            chequeOut = null;
            fromAccount = null;
            toAccount = null;
        }
        // The document is inserted before the voucher step; the voucher link, state update and log
        // all address it by entity.Serial.
        await unitOfWork.TreasuryDocumentRepository.InsertAsync(entity);
        messages = string.Format(_translate.GetValue("سند خزانه با شماره {0} صادر شد"), entity.Number);
        // The voucher number returned by CreateTrsAccDocumentCommand is saved on the document, and
        // a second translated message follows "<br />", so the result holds two lines.
        if (hasAcc)
        {
            long accDocumentNumber = await InsertAccDocumentAsync(entity, request.IssuerSystem);
            await unitOfWork.TreasuryDocumentRepository.UpdateAccDocumentNumberAsync(entity.Serial, accDocumentNumber);
            messages = messages + "<br />" + string.Format(_translate.GetValue("سند حسابداری با شماره {0} صادر شد"), accDocumentNumber);
        }
        // The setting TreasuryAutoGateeSanad is read on each request and converted with
        // ToBool(false); when it is true, UpdateStateAsync is called with true for this document's
        // serial.
        if ((await _mediator.Send(new GetKeyValueQuery
        {
            Key = "TreasuryAutoGateeSanad"
        }, cancellationToken)).Data.ToBool(false))
        {
            await unitOfWork.TreasuryDocumentRepository.UpdateStateAsync(new long[1] { entity.Serial }, true);
        }
        // The log entry has kind "Ins" and is keyed by the serial; the response also returns the
        // serial, not the document number.
        await unitOfWork.TreasuryDocumentRepository.InsertLogAsync(_translate.GetValue("ایجاد سند خزانه"), "Ins", entity.Serial.ToString());
        return new BaseCommandResponse<long>
        {
            Data = entity.Serial,
            Message = messages
        };
    }

    /// <summary>
    /// A null issuer system falls back to Treasury; the voucher number is the Data of the command's
    /// response.
    /// </summary>
    private async Task<long> InsertAccDocumentAsync(TreasuryDocument entity, SystemModule? issuerSystem)
    {
        return (await _mediator.Send(new CreateTrsAccDocumentCommand
        {
            Document = entity,
            IssuerSystem = issuerSystem ?? SystemModule.Treasury
        })).Data;
    }

    /// <summary>
    /// The subsidiary code together with the fourth-level codes, nulls included, identifies the
    /// account whose Data is returned.
    /// </summary>
    private async Task<AccountDto> GetAccountAsync(IEnumerable<long?> details, long subsidiary)
    {
        return (await _mediator.Send(new GetAccountQuery
        {
            SubsidiaryAccountCode = subsidiary,
            FourthLevelAccountCodes = details
        })).Data;
    }

    /// <summary>
    /// Maps the cheque operation types to translated display names; any other type yields an empty
    /// string.
    /// </summary>
    private string GetOperationTypeName(TrsOperationType trsOperationType)
    {
        return trsOperationType switch
        {
            TrsOperationType.ChequeTransferToBank => _translate.GetValue("واگذار چک به بانک"),
            TrsOperationType.OutgoingChequeCancelation => _translate.GetValue("ابطال چک پرداختی"),
            TrsOperationType.OutgoingChequeSettleMent => _translate.GetValue("اعلام وصول چک پرداختی"),
            TrsOperationType.IncomingChequeSettleMent => _translate.GetValue("اعلام وصول چک در جریان وصول"),
            TrsOperationType.DirectChequeCashInBank => _translate.GetValue("وصول مستقیم چک به بانک"),
            TrsOperationType.ChequeReturnToTreasury => _translate.GetValue("برگشت چک به صندوق"),
            TrsOperationType.DirectChequeCashInTreasury => _translate.GetValue("وصول مستقیم چک به صندوق"),
            TrsOperationType.ChequeExpenseToAssignee => _translate.GetValue("خرج چک به طرف حساب"),
            TrsOperationType.ChequeRefundToOwner => _translate.GetValue("استرداد به صاحب چک"),
            TrsOperationType.OutgoingChequeRefund => _translate.GetValue("استرداد چک پرداختی"),
            TrsOperationType.ChequeTransferBetweenTreasuries => _translate.GetValue("انتقال چک بین صندوق ها"),
            _ => "",
        };
    }
}
