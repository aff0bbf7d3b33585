/*
 * Edits an existing fund transfer request and, when the stored record is linked to a treasury
 * document, replaces that document with a newly built one. Handle loads the stored record, then
 * overwrites it with an entity rebuilt from the command. It then drives the document swap through
 * the mediator: unlink, delete the old document, create the new one, store the new serial.
 * InsertTreasuryDocumentAsync turns the command's source and destination codes into assignor DTOs
 * and sends a create command, while DeleteTreasuryDocumentAsync sends a delete command for one
 * serial. Repository calls go through the unit of work taken from the shared context.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Document;
using RENNOTIA.Valtelix.Application.Features.Treasury.Document.Commands;
using RENNOTIA.Valtelix.Application.Features.Treasury.Document.Queries;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Treasury;
using RENNOTIA.Valtelix.Domain.Enums;
using RENNOTIA.Valtelix.Domain.Enums.Treasury;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.FundTransferRequest.Commands
{
    internal sealed class UpdateFundTransferRequestCommandHandler : IRequestHandler<UpdateFundTransferRequestCommand, BaseCommandResponse<bool>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly ITranslate _translate;
        private readonly IMediator _mediator;
        private readonly ITokenHelper _tokenHelper;
        public UpdateFundTransferRequestCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, IMediator mediator, ITokenHelper tokenHelper)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _translate = translate;
            _mediator = mediator;
            _tokenHelper = tokenHelper;
        }

        public async Task<BaseCommandResponse<bool>> Handle(UpdateFundTransferRequestCommand request, CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
            // An empty local date falls back to the current system date, and the treasury document
            // built later applies the same fallback.
            var dateLocal = request.DateLocal.IsEmpty() ? DateExtensions.GetSystemDate(DateTime.Now) : request.DateLocal;
            // The stored record is read before UpdateAsync runs, so the linked document serial and
            // the document number are captured from the state as it was before the edit.
            var fundTransferRequest = await unitOfWork.FundTransferRequestRepository.GetAsync(request.Code);
            var trsDocumentSerial = fundTransferRequest.TrsDocumentSerial;
            // Every value comes from the command except the user code, which is read from the
            // current login token, and the date, which is the resolved dateLocal passed through
            // GetSystemDate.
            var entity = new Domain.Entities.Treasury.FundTransferRequest(request.FromBankAccountCode,
                                                                          request.FromCashDeskCode,
                                                                          request.FromCorrespondentCode,
                                                                          request.FromSubsidiaryAccountCode,
                                                                          request.FromCostCenterAccountCode,
                                                                          request.FromProjectAccountCode,
                                                                          request.ToCashDeskCode,
                                                                          request.ToBankAccountCode,
                                                                          request.ToCorrespondentCode,
                                                                          request.ToSubsidiaryAccountCode,
                                                                          request.ToCostCenterAccountCode,
                                                                          request.ToProjectAccountCode,
                                                                          request.Amount,
                                                                          request.Amount,
                                                                          request.Summary,
                                                                          DateExtensions.GetSystemDate(dateLocal).Value,
                                                                          request.CurrencyRate,
                                                                          request.Commission,
                                                                          _tokenHelper.LoginInfo.UserCode.ToInt(),
                                                                          request.Code);

            // The request is saved before the document swap, so the replacement document below is
            // built from the same command values that were just written.
            await unitOfWork.FundTransferRequestRepository.UpdateAsync(entity);

            //--- بروزرسانی سند خزانه داری
            if (trsDocumentSerial.HasValue)
            {
                // The link is cleared before the old document is deleted, and the new serial is
                // stored only after the create command has returned it. When no serial was linked,
                // only the request itself is updated and no treasury document is created.
                await unitOfWork.FundTransferRequestRepository.UnLinkTreasuryDocumentAsync([trsDocumentSerial.Value]);
                await DeleteTreasuryDocumentAsync(trsDocumentSerial.Value);
                // Passing the old TrsDocumentNumber lets the replacement document carry the same
                // number as the one it replaces.
                var newTrsDocumentSerial = await InsertTreasuryDocumentAsync(request, fundTransferRequest.TrsDocumentNumber);
                await unitOfWork.FundTransferRequestRepository.UpdateTrsDocumentSerialAsync(entity.Code, newTrsDocumentSerial);
            }

            return new BaseCommandResponse<bool>()
            {
                Data = true,
                Message = _translate.EditCashTransferOperationWasSuccessful
            };
        }

        /// <summary>
        /// Builds a single-item BehalfCashTransfer document from the command and returns the serial
        /// taken from the create response's Data. Each side checks cash desk, then bank account,
        /// then correspondent, and every code that is present overwrites the assignor, so the last
        /// present one wins. For example, with both FromCashDeskCode and FromBankAccountCode set,
        /// from ends up as a BankAccount using the bank account's code, name and accounts.
        /// </summary>
        private async Task<long> InsertTreasuryDocumentAsync(UpdateFundTransferRequestCommand request, long? trsDocumentNumber)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
            // If none of the three source codes is set, from stays a default AssignorCommandDto
            // with nothing assigned.
            var from = new AssignorCommandDto();
            if (request.FromCashDeskCode is not null)
            {
                var fromCashDesk = await unitOfWork.CashDeskRepository.GetAsync(request.FromCashDeskCode.Value);
                from.Type = AssignorType.CashDesk;
                from.Code = request.FromCashDeskCode.Value;
                // A code that finds no cash desk still sets the type and code, but leaves Name
                // null and the subsidiary and detail codes at 0.
                from.Name = fromCashDesk?.Name;
                from.SubsidiaryCode = fromCashDesk?.CashSubsidiaryAccountCode ?? 0;
                from.DetailCode = fromCashDesk?.DetailAccountCode ?? 0;
            }

            if (request.FromBankAccountCode is not null)
            {
                var fromBankAccount = await unitOfWork.BankAccountRepository.GetAsync(request.FromBankAccountCode.Value);
                from.Type = AssignorType.BankAccount;
                from.Code = request.FromBankAccountCode.Value;
                from.Name = fromBankAccount?.Name;
                from.SubsidiaryCode = fromBankAccount?.CashSubsidiaryAccountCode ?? 0;
                from.DetailCode = fromBankAccount?.DetailAccountCode ?? 0;
            }

            if (request.FromCorrespondentCode is not null)
            {
                var fromCorrespondent = await unitOfWork.CorrespondentRepository.GetAsync(request.FromCorrespondentCode.Value, false);
                from.Type = AssignorType.Correspondent;
                from.Code = request.FromCorrespondentCode.Value;
                from.Name = fromCorrespondent?.Name;
                // Unlike cash desks and bank accounts, a correspondent takes its subsidiary
                // account from the command rather than the loaded entity. Only this branch sets
                // the cost center and project.
                from.SubsidiaryCode = request.FromSubsidiaryAccountCode ?? 0;
                from.DetailCode = fromCorrespondent?.DetailAccountCode ?? 0;
                from.CostCenterCode = request.FromCostCenterAccountCode;
                from.ProjectCode = request.FromProjectAccountCode;
            }

            // The destination is resolved with the same order and fallbacks as the source, so with
            // no destination code set it stays a default DTO.
            var to = new AssignorCommandDto();
            if (request.ToCashDeskCode is not null)
            {
                var toCashDesk = await unitOfWork.CashDeskRepository.GetAsync(request.ToCashDeskCode.Value);
                to.Type = AssignorType.CashDesk;
                to.Code = request.ToCashDeskCode.Value;
                to.Name = toCashDesk?.Name;
                to.SubsidiaryCode = toCashDesk?.CashSubsidiaryAccountCode ?? 0;
                to.DetailCode = toCashDesk?.DetailAccountCode ?? 0;
            }

            if (request.ToBankAccountCode is not null)
            {
                var toBankAccount = await unitOfWork.BankAccountRepository.GetAsync(request.ToBankAccountCode.Value);
                to.Type = AssignorType.BankAccount;
                to.Code = request.ToBankAccountCode.Value;
                to.Name = toBankAccount?.Name;
                to.SubsidiaryCode = toBankAccount?.CashSubsidiaryAccountCode ?? 0;
                to.DetailCode = toBankAccount?.DetailAccountCode ?? 0;
            }

            if (request.ToCorrespondentCode is not null)
            {
                var toCorrespondent = await unitOfWork.CorrespondentRepository.GetAsync(request.ToCorrespondentCode.Value, false);
                to.Type = AssignorType.Correspondent;
                to.Code = request.ToCorrespondentCode.Value;
                to.Name = toCorrespondent?.Name;
                // As on the source side, a correspondent destination takes its subsidiary, cost
                // center and project codes from the command.
                to.SubsidiaryCode = request.ToSubsidiaryAccountCode ?? 0;
                to.DetailCode = toCorrespondent?.DetailAccountCode ?? 0;
                to.CostCenterCode = request.ToCostCenterAccountCode;
                to.ProjectCode = request.ToProjectAccountCode;
            }

            // The document has exactly one item, and that item carries both the amount and the
            // commission.
            var items = new TreasuryDocumentItemCommandDto()
            {
                From = from,
                To = to,
                Amount = request.Amount,
                Commission = request.Commission,
                TrsOperationType = TrsOperationType.BehalfCashTransfer,
                CurrencyTypeCode = request.CurrencyTypeCode,
                CurrencyRate = request.CurrencyRate,
                Summary = string.Format(_translate.Format_From_To_BehalfCashTransfer, from.Name, to.Name)
            };

            var command = new CreateTrsDocumentCommand()
            {
                Summary = request.Summary,
                Date = DateExtensions.GetSystemDate(request.DateLocal.IsEmpty() ? DateExtensions.GetSystemDate(DateTime.Now) : request.DateLocal).Value,
                Items = [items],
                Number = trsDocumentNumber,
                IssuerSystem = SystemModule.Treasury
            };

            var response = await _mediator.Send(command);

            return response.Data;
        }

        /// <summary>
        /// Deletes one treasury document by serial through the mediator, naming Treasury as the
        /// requesting system.
        /// </summary>
        private async Task DeleteTreasuryDocumentAsync(long trsDocumentSerial)
        {
            var command = new DeleteTrsDocumentCommand()
            {
                RequesterSystem = SystemModule.Treasury,
                Serials = [trsDocumentSerial]
            };

            await _mediator.Send(command);
        }
    }
}
