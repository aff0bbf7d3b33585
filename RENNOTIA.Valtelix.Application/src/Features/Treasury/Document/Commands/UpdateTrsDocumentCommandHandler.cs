/*
 * Handles a treasury document update by rebuilding the document entity from the request and
 * persisting it. Fiscal year, issuer user and accounting document number are carried over from the
 * stored document. Each request item's cheque data and from/to account codes are resolved into
 * DTOs before being added to the entity. After the update, documents from subsystems other than 5
 * and 6 get a new accounting document through the mediator, and its number is written back. A log
 * entry is then inserted, and the response returns true with the combined translated messages.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Account;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Document;
using RENNOTIA.Valtelix.Application.Enums.Treasury;
using RENNOTIA.Valtelix.Application.Features.Accounting.Account.Query;
using RENNOTIA.Valtelix.Application.Features.Treasury.Document.Commands;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Dtos.Treasury;
using RENNOTIA.Valtelix.Domain.Entities.Treasury.DocumentAggregate;
using RENNOTIA.Valtelix.Domain.Enums;
using RENNOTIA.Valtelix.Domain.Enums.Treasury;
using RENNOTIA.Valtelix.Domain.ValueObjects;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Document.Commands
{
    internal sealed class UpdateTrsDocumentCommandHandler : IRequestHandler<UpdateTrsDocumentCommand, BaseCommandResponse<bool>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly ITranslate _translate;
        private readonly IMediator _mediator;
        private readonly ITokenHelper _tokenHelper;
        private readonly long _baseCurrencyTypeCode;

        public UpdateTrsDocumentCommandHandler(
            IUnitOfWorkContext unitOfWorkContext,
            ITranslate translate,
            IMediator mediator,
            ITokenHelper tokenHelper)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _translate = translate;
            _mediator = mediator;
            _tokenHelper = tokenHelper;

            // The base currency is read once, when the handler is built, from the current login
            // info. It is the fallback for items that carry no currency type code.
            _baseCurrencyTypeCode = _tokenHelper.LoginInfo.BaseCurrencyCode;
        }

        public async Task<BaseCommandResponse<bool>> Handle(UpdateTrsDocumentCommand request, CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

            // The stored document is read only for the fields the request does not supply: fiscal
            // year, issuer user code, subsystem code and the current accounting document number.
            var doc = await unitOfWork.TreasuryDocumentRepository.GetAsync(request.Serial);
            // Subsystem codes 5 and 6 skip accounting document creation; any other code gets one
            // after the update.
            bool hasAcc = doc.SubSystemCode is not 6 and not 5;

            var messages = "";

            // The entity is built fresh with no items, so the request's item list fully replaces
            // the stored items rather than merging with them.
            var entity = new TreasuryDocument(
                 date: request.Date,
                 fiscalYear: doc.FiscalYear,
                 summary: request.Summary,
                 issuerUserCode: doc.IssuerUserCode,
                 serial: request.Serial,
                 number: request.Number,
                 accDocumentNumber: doc.AccDocumentNumber
                 );

            foreach (var item in request.Items)
            {
                ChequeInDto? chequeIn = null;
                ChequeOutDto? chequeOut = null;

                if (item.ChequeIn is not null)
                {
                    // The cheque summary comes from the treasury item's summary, not from the
                    // cheque input. The cheque type enum is stored as its integer value.
                    chequeIn = new ChequeInDto()
                    {
                        Code = item.ChequeIn.Code,
                        CorrespondentCode = item.ChequeIn.CorrespondentCode,
                        Date = item.ChequeIn.Date,
                        Number = item.ChequeIn.Number,
                        SayadId = item.ChequeIn.SayadId,
                        Type = (int)item.ChequeIn.Type,

                        BankName = item.ChequeIn.BankName,
                        PhoneNo = item.ChequeIn.PhoneNo,
                        Summary = item.Summary,
                        IsBounced = item.ChequeIn.IsBounced,
                    };
                }

                if (item.ChequeOut is not null)
                {
                    chequeOut = new ChequeOutDto()
                    {
                        Code = item.ChequeOut.Code,
                        CorrespondentCode = item.ChequeOut.CorrespondentCode,
                        Date = item.ChequeOut.Date,
                        Number = item.ChequeOut.Number,
                        SayadId = item.ChequeOut.SayadId,
                        Type = (int)item.ChequeOut.Type,

                        ChequeBookCode = item.ChequeOut.ChequeBookCode,
                        Summary = item.Summary,
                    };
                }

                AccountDto? fromAccount = null;
                AccountDto? toAccount = null;

                // An account lookup runs only when a subsidiary code is positive. With a code of
                // 0, for example, fromAccount stays null and all four account fields on the
                // assignor are left null.
                if (item.From.SubsidiaryCode > 0)
                {
                    // The fourth-level codes are passed in the order detail, cost center, project,
                    // and any of them may be null.
                    fromAccount = await GetAccountAsync(
                        [
                            item.From.DetailCode,
                            item.From.CostCenterCode,
                            item.From.ProjectCode
                        ],
                        item.From.SubsidiaryCode);
                }

                if (item.To.SubsidiaryCode > 0)
                {
                    toAccount = await GetAccountAsync(
                        [
                            item.To.DetailCode,
                            item.To.CostCenterCode,
                            item.To.ProjectCode
                        ],
                        item.To.SubsidiaryCode);
                }

                // The account fields come from the lookup result, not from the request. If the
                // query returns no account, they end up null even though a subsidiary code was
                // given. A null currency type code falls back to the login's base currency, for
                // example a null code becomes that base currency code with the item's rate.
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
                            ProjectCode = fromAccount?.ProjectCode,
                        },
                        to: new AssignorDto()
                        {
                            Type = item.To.Type,
                            Code = item.To.Code,
                            Name = item.To.Name,

                            SubsidiaryCode = toAccount?.SubsidiaryCode,
                            DetailCode = toAccount?.DetailCode,
                            CostCenterCode = toAccount?.CostCenterCode,
                            ProjectCode = toAccount?.ProjectCode,
                        },
                        summary: item.Summary,
                        amount: item.Amount,
                        currency: new Currency(item.CurrencyRate, item.CurrencyTypeCode ?? _baseCurrencyTypeCode),
                        commission: item.Commission,
                        baseCode: null,
                        trackingCode: item.TrackingCode,
                        chequeIn: chequeIn,
                        chequeOut: chequeOut,
                        code: item.Code,
                        trackingDate: item.TrackingDate,
                        cashFlowCode: item.CashFlowCode);
            }

            // The treasury document is saved before any accounting document is created, so the
            // accounting step works from the already-updated entity.
            await unitOfWork.TreasuryDocumentRepository.UpdateAsync(entity);

            messages = string.Format(_translate.GetValue("سند خزانه با شماره {0} ویرایش شد"), entity.Number);

            if (hasAcc)
            {
                long accDocumentNumber;
                // The accounting document is created from the in-memory entity. Its number is then
                // stored against the document serial in a separate repository call.
                accDocumentNumber = await InsertAccDocumentAsync(entity, request.IssuerSystem);

                await unitOfWork.TreasuryDocumentRepository.UpdateAccDocumentNumberAsync(entity.Serial, accDocumentNumber);
                // The accounting message is appended after an HTML line break, so the response
                // message holds both lines.
                messages += "<br />" + string.Format(_translate.GetValue("سند حسابداری با شماره {0} صادر شد"), accDocumentNumber);
            }

            // The edit log is written whether or not an accounting document was issued, keyed by
            // the document serial as text.
            await unitOfWork.TreasuryDocumentRepository.InsertLogAsync(_translate.GetValue("ویرایش سند خزانه"), "Edit", entity.Serial.ToString());

            return new BaseCommandResponse<bool>()
            {
                Data = true,
                Message = messages
            };
        }

        /// <summary>
        /// Sends a create-accounting-document command and returns the number from its response.
        /// When no issuer system is given, Treasury is used.
        /// </summary>
        private async Task<long> InsertAccDocumentAsync(TreasuryDocument entity, SystemModule? issuerSystem)
        {
            var response = await _mediator.Send(
                new CreateTrsAccDocumentCommand
                {
                    Document = entity,
                    IssuerSystem = issuerSystem ?? SystemModule.Treasury,
                },
                default);

            // The null-forgiving operator only silences the compiler; the value is returned
            // exactly as the command response holds it.
            return response.Data!;
        }

        /// <summary>
        /// Resolves an account through the account query from a subsidiary code and the list of
        /// fourth-level codes. It returns the query's data as is, which may be null.
        /// </summary>
        private async Task<AccountDto?> GetAccountAsync(IEnumerable<long?> details, long subsidiary)
        {
            var response = await _mediator.Send(
                new GetAccountQuery() { SubsidiaryAccountCode = subsidiary, FourthLevelAccountCodes = details },
                default);

            return response.Data;
        }
    }
}
