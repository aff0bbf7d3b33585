/*
 * Creates a fund transfer request and its matching treasury document in one handler call. Handle
 * builds the request entity from the command and inserts it, then calls
 * InsertTreasuryDocumentAsync. That helper describes the source and destination as assignor
 * records and sends a CreateTrsDocumentCommand through MediatR. The serial returned for that
 * document is written back onto the stored request, linking the two. Both methods fetch the unit
 * of work from the same context, and the date chosen at the start is used for the entity and the
 * document alike.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.General;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Treasury;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Document;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.FundTransferRequest;
using RENNOTIA.Valtelix.Application.Features.Treasury.Document.Commands;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Treasury;
using RENNOTIA.Valtelix.Domain.Enums;
using RENNOTIA.Valtelix.Domain.Enums.Treasury;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.FundTransferRequest.Commands;

internal sealed class CreateFundTransferRequestCommandHandler(
    IUnitOfWorkContext unitOfWorkContext,
    ITranslate translate,
    IMediator mediator,
    ITokenHelper tokenHelper)
    : IRequestHandler<CreateFundTransferRequestCommand, BaseCommandResponse<long>>
{
    private IUnitOfWorkContext UnitOfWorkContext { get; } = unitOfWorkContext;
    private ITranslate Translate { get; } = translate;
    private IMediator Mediator { get; } = mediator;
    private ITokenHelper TokenHelper { get; } = tokenHelper;

    public async Task<BaseCommandResponse<long>> Handle(CreateFundTransferRequestCommand request,
        CancellationToken cancellationToken)
    {
        var unitOfWork = UnitOfWorkContext.GetUnitOfWork();

        // When the command carries no date, the system date is built from DateTime.Now; this
        // string is also handed to the document helper, so both records share one date.
        var dateLocal = request.DateLocal.IsEmpty()
            ? DateExtensions.GetSystemDate(DateTime.Now)
            : request.DateLocal;

        // The current user's code from the login token is converted with ToInt and stored on the
        // request.
        var entity = new Domain.Entities.Treasury.FundTransferRequest(
            request.FromBankAccountCode,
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
            TokenHelper.LoginInfo.UserCode.ToInt(),
            null
        );

        // The request is stored first because its Code, read afterwards for the serial update and
        // the response, is taken from this entity after the insert.
        await unitOfWork.FundTransferRequestRepository.InsertAsync(entity);

        var trsDocumentSerial = await InsertTreasuryDocumentAsync(request, dateLocal);
        // The returned document serial is saved on the request, which is what the delete handler
        // later reads to find the documents to remove.
        await unitOfWork.FundTransferRequestRepository.UpdateTrsDocumentSerialAsync(entity.Code, trsDocumentSerial);

        return new BaseCommandResponse<long>
        {
            Data = entity.Code,
            Message = Translate.CashTransferOperationWasSuccessful
        };
    }

    private async Task<long> InsertTreasuryDocumentAsync(CreateFundTransferRequestCommand request, string dateLocal)
    {
        var unitOfWork = UnitOfWorkContext.GetUnitOfWork();
        // This is the source description; if no source code is set, it stays a default
        // AssignorCommandDto.
        var from = new AssignorCommandDto();

        // The three source checks run in this order without else, so if several codes are set the
        // later block overwrites Type, Code, Name and the account codes, and the correspondent
        // wins.
        if (request.FromCashDeskCode != null)
        {
            // A missing cash desk leaves Name null and both account codes at 0 instead of failing.
            var cashDesk = await unitOfWork.CashDeskRepository.GetAsync(request.FromCashDeskCode.Value);
            from.Type = AssignorType.CashDesk;
            from.Code = request.FromCashDeskCode.Value;
            from.Name = cashDesk?.Name;
            from.SubsidiaryCode = cashDesk?.CashSubsidiaryAccountCode ?? 0;
            from.DetailCode = cashDesk?.DetailAccountCode ?? 0;
        }

        if (request.FromBankAccountCode != null)
        {
            var bankAccount = await unitOfWork.BankAccountRepository.GetAsync(request.FromBankAccountCode.Value);
            from.Type = AssignorType.BankAccount;
            from.Code = request.FromBankAccountCode.Value;
            from.Name = bankAccount?.Name;
            from.SubsidiaryCode = bankAccount?.CashSubsidiaryAccountCode ?? 0;
            from.DetailCode = bankAccount?.DetailAccountCode ?? 0;
        }

        // For a correspondent the subsidiary account comes from the command rather than the
        // looked-up record, and cost center and project are set only here.
        if (request.FromCorrespondentCode != null)
        {
            var correspondent = await unitOfWork.CorrespondentRepository.GetAsync(request.FromCorrespondentCode.Value);
            from.Type = AssignorType.Correspondent;
            from.Code = request.FromCorrespondentCode.Value;
            from.Name = correspondent?.Name;
            from.SubsidiaryCode = request.FromSubsidiaryAccountCode ?? 0;
            from.DetailCode = correspondent?.DetailAccountCode ?? 0;
            from.CostCenterCode = request.FromCostCenterAccountCode;
            from.ProjectCode = request.FromProjectAccountCode;
        }

        // The destination follows the same rules and check order as the source.
        var to = new AssignorCommandDto();

        if (request.ToCashDeskCode != null)
        {
            var cashDesk = await unitOfWork.CashDeskRepository.GetAsync(request.ToCashDeskCode.Value);
            to.Type = AssignorType.CashDesk;
            to.Code = request.ToCashDeskCode.Value;
            to.Name = cashDesk?.Name;
            to.SubsidiaryCode = cashDesk?.CashSubsidiaryAccountCode ?? 0;
            to.DetailCode = cashDesk?.DetailAccountCode ?? 0;
        }

        if (request.ToBankAccountCode != null)
        {
            var bankAccount = await unitOfWork.BankAccountRepository.GetAsync(request.ToBankAccountCode.Value);
            to.Type = AssignorType.BankAccount;
            to.Code = request.ToBankAccountCode.Value;
            to.Name = bankAccount?.Name;
            to.SubsidiaryCode = bankAccount?.CashSubsidiaryAccountCode ?? 0;
            to.DetailCode = bankAccount?.DetailAccountCode ?? 0;
        }

        if (request.ToCorrespondentCode != null)
        {
            var correspondent = await unitOfWork.CorrespondentRepository.GetAsync(request.ToCorrespondentCode.Value);
            to.Type = AssignorType.Correspondent;
            to.Code = request.ToCorrespondentCode.Value;
            to.Name = correspondent?.Name;
            to.SubsidiaryCode = request.ToSubsidiaryAccountCode ?? 0;
            to.DetailCode = correspondent?.DetailAccountCode ?? 0;
            to.CostCenterCode = request.ToCostCenterAccountCode;
            to.ProjectCode = request.ToProjectAccountCode;
        }

        // A single item carries the whole transfer, marked as a fund transfer operation, with
        // amount, commission, currency type and rate taken from the command.
        var treasuryDocumentCommandItem = new TreasuryDocumentItemCommandDto
        {
            From = from,
            To = to,
            Amount = request.Amount,
            Commission = request.Commission,
            TrsOperationType = TrsOperationType.FundTransfer,
            CurrencyTypeCode = request.CurrencyTypeCode,
            CurrencyRate = request.CurrencyRate
        };

        // The document date is parsed from the same date string as the entity, and IssuerSystem
        // marks Treasury as the issuer.
        var cmd = new CreateTrsDocumentCommand
        {
            Summary = request.Summary,
            Date = DateExtensions.GetSystemDate(dateLocal).Value,
            Items = [treasuryDocumentCommandItem],
            IssuerSystem = SystemModule.Treasury
        };

        var response = await Mediator.Send(cmd);
        // Data of the document command's response is the serial that Handle saves on the request.
        return response.Data;
    }
}
