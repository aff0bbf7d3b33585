/*
 * Creates a fund transfer request and its matching treasury document in one MediatR command.
 * Handle builds and inserts the request entity. InsertTreasuryDocumentAsync then turns the source
 * and destination into assignor records from cash desk, bank account or correspondent lookups,
 * sends a CreateTrsDocumentCommand through the mediator and returns the new document serial.
 * Handle finally writes that serial onto the inserted request, so the request row exists before
 * the document is created and is linked to it afterwards.
 */
using MediatR;

using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.General;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Treasury;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.BankAccount.Validator;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Document;
using RENNOTIA.Valtelix.Application.Features.Accounting.Entry.Commands;
using RENNOTIA.Valtelix.Application.Features.Treasury.Document.Commands;
using RENNOTIA.Valtelix.Domain.Common.Exceptions;
using RENNOTIA.Valtelix.Domain.Entities.Treasury;
using RENNOTIA.Valtelix.Domain.Enums;
using RENNOTIA.Valtelix.Domain.Enums.Treasury;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Shared.Kernel.Utils;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.FundTransferRequest.Commands;

internal sealed class CreateFundTransferRequestCommandHandler : IRequestHandler<CreateFundTransferRequestCommand, BaseCommandResponse<long>>
{
    #region Fields
    private readonly IUnitOfWorkContext unitOfWorkContext;
    private readonly ITranslate translate;
    private readonly IMediator mediator;
    private readonly ITokenHelper tokenHelper;
    #endregion

    #region Constructor

    public CreateFundTransferRequestCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, IMediator mediator, ITokenHelper tokenHelper)
    {
        this.unitOfWorkContext = unitOfWorkContext;
        this.translate = translate;
        this.mediator = mediator;
        this.tokenHelper = tokenHelper;
    }
    #endregion

    #region Methods

    public async Task<BaseCommandResponse<long>> Handle(CreateFundTransferRequestCommand request, CancellationToken cancellationToken)
    {
        IUnitOfWork unitOfWork = unitOfWorkContext.GetUnitOfWork();

        // An empty DateLocal falls back to the current time via GetSystemDate. The resulting
        // string is converted again below, so the entity and the treasury document both carry the
        // same date.
        string dateLocal = request.DateLocal.IsEmpty() ? DateTime.Now.GetSystemDate() : request.DateLocal;

        // The creating user's code comes from the login token. request.Amount fills two
        // constructor arguments, and the final argument is left null.
        Domain.Entities.Treasury.FundTransferRequest entity = new(request.FromBankAccountCode, request.FromCashDeskCode, request.FromCorrespondentCode, request.FromSubsidiaryAccountCode, request.FromCostCenterAccountCode, request.FromProjectAccountCode, request.ToCashDeskCode, request.ToBankAccountCode, request.ToCorrespondentCode, request.ToSubsidiaryAccountCode, request.ToCostCenterAccountCode, request.ToProjectAccountCode, request.Amount, request.Amount, request.Summary, dateLocal.GetSystemDate().Value, request.CurrencyRate, request.Commission, tokenHelper.LoginInfo.UserCode.ToInt(), null);

        await unitOfWork.FundTransferRequestRepository.InsertAsync(entity);

        // Runs after the insert, so entity.Code can be passed to UpdateTrsDocumentSerialAsync
        // together with the serial returned by the document command.
        long trsDocumentSerial = await InsertTreasuryDocumentAsync(request, dateLocal);

        await unitOfWork.FundTransferRequestRepository.UpdateTrsDocumentSerialAsync(entity.Code, trsDocumentSerial);


        // The response carries the request code, not the document serial.
        return new BaseCommandResponse<long>() { Data = entity.Code, Message = translate.CashTransferOperationWasSuccessful };
    }

    /// <summary>
    /// Maps each side of the transfer into an AssignorCommandDto and hands document creation to the
    /// CreateTrsDocumentCommand handler, returning its Data as the serial.
    /// </summary>
    private async Task<long> InsertTreasuryDocumentAsync(CreateFundTransferRequestCommand request, string dateLocal)
    {
        IUnitOfWork unitOfWork = unitOfWorkContext.GetUnitOfWork();

        AssignorCommandDto from = new();

        // The three source checks are independent ifs, so when several codes are set the last
        // matching block wins. For example, setting both a cash desk and a correspondent yields a
        // Correspondent assignor. A lookup that returns null leaves Name null and the account
        // codes 0.
        if (request.FromCashDeskCode != null)
        {
            var cashDesk = await unitOfWork.CashDeskRepository.GetAsync(request.FromCashDeskCode.Value);

            from.Type = AssignorType.CashDesk;
            from.Code = request.FromCashDeskCode.Value;
            from.Name = cashDesk?.Name;
            from.SubsidiaryCode = cashDesk?.CashSubsidiaryAccountCode ?? 0;
            from.DetailCode = cashDesk?.DetailAccountCode ?? 0;
        }
        if (request.FromBankAccountCode != null)
        {
            var bank = await unitOfWork.BankAccountRepository.GetAsync(request.FromBankAccountCode.Value);

            from.Type = AssignorType.BankAccount;
            from.Code = request.FromBankAccountCode.Value;
            from.Name = bank?.Name;
            from.SubsidiaryCode = bank?.CashSubsidiaryAccountCode ?? 0;
            from.DetailCode = bank?.DetailAccountCode ?? 0;
        }
        // For a correspondent the subsidiary account comes from the request rather than the
        // lookup, defaulting to 0 when absent. Only this branch sets the cost center and project
        // codes.
        if (request.FromCorrespondentCode != null)
        {
            var corresponent = await unitOfWork.CorrespondentRepository.GetAsync(request.FromCorrespondentCode.Value, false);
            from.Type = AssignorType.Correspondent;
            from.Code = request.FromCorrespondentCode.Value;
            from.Name = corresponent?.Name;
            from.SubsidiaryCode = request.FromSubsidiaryAccountCode.GetValueOrDefault();
            from.DetailCode = corresponent?.DetailAccountCode ?? 0;
            from.CostCenterCode = request.FromCostCenterAccountCode;
            from.ProjectCode = request.FromProjectAccountCode;
        }

        AssignorCommandDto to = new();

        // The destination mapping mirrors the source mapping above, with the same last-match-wins
        // order.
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
            var bank = await unitOfWork.BankAccountRepository.GetAsync(request.ToBankAccountCode.Value);

            to.Type = AssignorType.BankAccount;
            to.Code = request.ToBankAccountCode.Value;
            to.Name = bank?.Name;
            to.SubsidiaryCode = bank?.CashSubsidiaryAccountCode ?? 0;
            to.DetailCode = bank?.DetailAccountCode ?? 0;
        }
        if (request.ToCorrespondentCode != null)
        {
            var corresponent = await unitOfWork.CorrespondentRepository.GetAsync(request.ToCorrespondentCode.Value, false);
            to.Type = AssignorType.Correspondent;
            to.Code = request.ToCorrespondentCode.Value;
            to.Name = corresponent?.Name;
            to.SubsidiaryCode = request.ToSubsidiaryAccountCode.GetValueOrDefault();
            to.DetailCode = corresponent?.DetailAccountCode ?? 0;
            to.CostCenterCode = request.ToCostCenterAccountCode;
            to.ProjectCode = request.ToProjectAccountCode;
        }



        // The document holds a single item that carries both sides, the amount, commission and
        // currency, tagged as a fund transfer request operation.
        TreasuryDocumentItemCommandDto Items = new()
        {
            From = from,
            To = to,
            Amount = request.Amount,
            Commission = request.Commission,
            TrsOperationType = TrsOperationType.FundTransferRequest,
            CurrencyTypeCode = request.CurrencyTypeCode,
            CurrencyRate = request.CurrencyRate
        };

        var command = new CreateTrsDocumentCommand()
        {
            Summary = request.Summary,
            Date = dateLocal.GetSystemDate().Value,
            Items = [Items],
            IssuerSystem = SystemModule.Treasury
        };



        BaseCommandResponse<long> documentResult = await mediator.Send(command);

        // Data of the document response is taken as the treasury document serial that Handle
        // stores on the request.
        return documentResult.Data;

    }

    #endregion
}
