/*
 * Updates a fund transfer request and, when it is linked to a treasury document, rebuilds that
 * document. Handle loads the stored request to keep its document serial and number, then
 * overwrites the record with a new entity built from the command. If a document was linked, Handle
 * unlinks and deletes it, then creates a replacement through MediatR commands that reuses the old
 * document number and stores the new serial. InsertTreasuryDocumentAsync turns the command's
 * source and destination codes into a one-item transfer document, and DeleteTreasuryDocumentAsync
 * sends a delete for one serial. All data access goes through the unit of work from
 * IUnitOfWorkContext.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Treasury.Document.Commands;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Treasury;
using RENNOTIA.Valtelix.Domain.Enums;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.FundTransferRequest.Commands;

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

        // An empty DateLocal falls back to today's system date. InsertTreasuryDocumentAsync
        // applies the same fallback again on its own.
        string dateLocal = request.DateLocal.IsEmpty() ? DateExtensions.GetSystemDate(DateTime.Now) : request.DateLocal;

        // The stored record is read before the update so its document serial and number are still
        // known after UpdateAsync replaces it.
        var fundTransferRequest = await unitOfWork.FundTransferRequestRepository.GetAsync(request.Code);
        var documentSerial = fundTransferRequest.TrsDocumentSerial;

        // The entity is rebuilt from the command as a whole rather than patched, and it reuses
        // request.Code so the update targets the existing record.
        var entity = new Domain.Entities.Treasury.FundTransferRequest(request.FromBankAccountCode, request.FromCashDeskCode, request.FromCorrespondentCode, request.FromSubsidiaryAccountCode, request.FromCostCenterAccountCode, request.FromProjectAccountCode,
            request.ToCashDeskCode, request.ToBankAccountCode, request.ToCorrespondentCode, request.ToSubsidiaryAccountCode, request.ToCostCenterAccountCode, request.ToProjectAccountCode, request.Amount, request.Amount,
         request.Summary, dateLocal.GetSystemDate().Value, request.CurrencyRate, request.Commission, _tokenHelper.LoginInfo.UserCode.ToInt(-1), request.Code);

        await unitOfWork.FundTransferRequestRepository.UpdateAsync(entity);

        // Without a linked document only the request record changes; otherwise the document is
        // replaced to match the new values.
        if (documentSerial.HasValue)
        {
            // The link is removed first so that the request no longer references the document that
            // is deleted on the next line.
            await unitOfWork.FundTransferRequestRepository.UnLinkTreasuryDocumentAsync(new ArrayList<long>(documentSerial.Value));
            await DeleteTreasuryDocumentAsync(documentSerial.Value);
            // The old document number is passed on, so the replacement keeps its number while
            // getting a new serial, which is stored back on the request.
            var trsDocumentSerial = await InsertTreasuryDocumentAsync(request, fundTransferRequest.TrsDocumentNumber);
            await unitOfWork.FundTransferRequestRepository.UpdateTrsDocumentSerialAsync(entity.Code, trsDocumentSerial);
        }

        return new BaseCommandResponse<bool>() { Data = true, Message = _translate.EditCashTransferOperationWasSuccessful };
    }

    #region private methods

    /// <summary>
    /// Builds a single TransferAccountToAccount item from the command's source and destination and
    /// sends a CreateTrsDocumentCommand. Returns the serial from the response's Data.
    /// </summary>
    private async Task<long> InsertTreasuryDocumentAsync(UpdateFundTransferRequestCommand request, long? trsDocumentNumber)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        var from = new Application.DTOs.Treasury.Document.AssignorCommandDto();
        // The three source checks run in order and each one overwrites Type, Code, Name and the
        // account codes. If several codes are set, correspondent wins over bank account, which
        // wins over cash desk. A lookup that finds nothing leaves Name null and the codes 0.
        if (request.FromCashDeskCode != null)
        {
            var fromCashDesk = await unitOfWork.CashDeskRepository.GetAsync(request.FromCashDeskCode.Value);
            from.Type = RENNOTIA.Valtelix.Domain.Enums.Treasury.AssignorType.CashDesk;
            from.Code = request.FromCashDeskCode.Value;
            from.Name = fromCashDesk?.Name;
            from.SubsidiaryCode = fromCashDesk?.CashSubsidiaryAccountCode ?? 00;
            from.DetailCode = fromCashDesk?.DetailAccountCode ?? 0;
        }

        if (request.FromBankAccountCode != null)
        {
            var fromBankAccount = await unitOfWork.BankAccountRepository.GetAsync(request.FromBankAccountCode.Value);
            from.Type = RENNOTIA.Valtelix.Domain.Enums.Treasury.AssignorType.BankAccount;
            from.Code = request.FromBankAccountCode.Value;
            from.Name = fromBankAccount?.Name;
            from.SubsidiaryCode = fromBankAccount?.CashSubsidiaryAccountCode ?? 00;
            from.DetailCode = fromBankAccount?.DetailAccountCode ?? 00;
        }

        if (request.FromCorrespondentCode != null)
        {
            var fromCorrespondent = await unitOfWork.CorrespondentRepository.GetAsync(request.FromCorrespondentCode.Value);
            from.Type = RENNOTIA.Valtelix.Domain.Enums.Treasury.AssignorType.Correspondent;
            from.Code = request.FromCorrespondentCode.Value;
            from.Name = fromCorrespondent?.Name;
            // For a correspondent, the subsidiary account comes from the command rather than from
            // the looked-up entity. Cost center and project are only set in this branch.
            from.SubsidiaryCode = request.FromSubsidiaryAccountCode ?? 0;
            from.DetailCode = fromCorrespondent?.DetailAccountCode ?? 00;
            from.CostCenterCode = request.FromCostCenterAccountCode;
            from.ProjectCode = request.FromProjectAccountCode;
        }

        // The destination follows the same rules as the source: later branches override earlier
        // ones, and correspondent alone takes subsidiary, cost center and project from the
        // command.
        var to = new Application.DTOs.Treasury.Document.AssignorCommandDto();

        if (request.ToCashDeskCode != null)
        {
            var toCashDesk = await unitOfWork.CashDeskRepository.GetAsync(request.ToCashDeskCode.Value);
            to.Type = RENNOTIA.Valtelix.Domain.Enums.Treasury.AssignorType.CashDesk;
            to.Code = request.ToCashDeskCode.Value;
            to.Name = toCashDesk?.Name;
            to.SubsidiaryCode = toCashDesk?.CashSubsidiaryAccountCode ?? 00;
            to.DetailCode = toCashDesk?.DetailAccountCode ?? 0;
        }

        if (request.ToBankAccountCode != null)
        {
            var toBankAccount = await unitOfWork.BankAccountRepository.GetAsync(request.ToBankAccountCode.Value);
            to.Type = RENNOTIA.Valtelix.Domain.Enums.Treasury.AssignorType.BankAccount;
            to.Code = request.ToBankAccountCode.Value;
            to.Name = toBankAccount?.Name;
            to.SubsidiaryCode = toBankAccount?.CashSubsidiaryAccountCode ?? 00;
            to.DetailCode = toBankAccount?.DetailAccountCode ?? 0;
        }

        if (request.ToCorrespondentCode != null)
        {
            var toCorrespondent = await unitOfWork.CorrespondentRepository.GetAsync(request.ToCorrespondentCode.Value);
            to.Type = RENNOTIA.Valtelix.Domain.Enums.Treasury.AssignorType.Correspondent;
            to.Code = request.ToCorrespondentCode.Value;
            to.Name = toCorrespondent?.Name;
            to.SubsidiaryCode = request.ToSubsidiaryAccountCode ?? 0;
            to.DetailCode = toCorrespondent?.DetailAccountCode ?? 00;
            to.CostCenterCode = request.ToCostCenterAccountCode;
            to.ProjectCode = request.ToProjectAccountCode;
        }

        // The item summary names both sides. A null Name is formatted as an empty string.
        var item = new Application.DTOs.Treasury.Document.TreasuryDocumentItemCommandDto()
        {
            From = from,
            To = to,
            Amount = request.Amount,
            Commission = request.Commission,
            TrsOperationType = RENNOTIA.Valtelix.Domain.Enums.Treasury.TrsOperationType.TransferAccountToAccount,
            CurrencyTypeCode = request.CurrencyTypeCode,
            CurrencyRate = request.CurrencyRate,
            Summary = string.Format(_translate.Format_From_To_BehalfCashTransfer, from.Name, to.Name),
        };

        // Date repeats Handle's fallback: an empty DateLocal means today's system date.
        var document = new CreateTrsDocumentCommand()
        {
            Summary = request.Summary,
            Date = (request.DateLocal.IsEmpty() ? DateExtensions.GetSystemDate(DateTime.Now) : request.DateLocal).GetSystemDate().Value,
            Items = new ArrayList<Application.DTOs.Treasury.Document.TreasuryDocumentItemCommandDto>(item),
            Number = trsDocumentNumber,
            IssuerSystem = SystemModule.Treasury,
        };

        // The created document's serial is taken from response.Data.
        var response = await _mediator.Send(document);
        return response.Data;
    }

    /// <summary>
    /// Sends a DeleteTrsDocumentCommand for one serial as the Treasury module. The response is
    /// discarded, so a failed delete does not stop Handle from inserting the replacement.
    /// </summary>
    private async Task DeleteTreasuryDocumentAsync(long trsDocumentSerial)
    {

        var request = new DeleteTrsDocumentCommand()
        {
            RequesterSystem = SystemModule.Treasury,
            Serials = new ArrayList<long>(trsDocumentSerial),
        };
        _ = await _mediator.Send(request);
    }

    #endregion
}
