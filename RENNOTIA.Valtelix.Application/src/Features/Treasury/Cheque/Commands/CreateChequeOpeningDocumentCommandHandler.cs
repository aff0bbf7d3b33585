/*
 * Builds the items of a cheque opening treasury document, then updates or creates that document
 * through the mediator. Each incoming cheque becomes a Cheque_In item that moves from a Free
 * assignor, filled from the request's account codes, into the cheque's cash desk. Each outgoing
 * cheque becomes a Cheque_Out item that moves from the bank account behind its cheque book to that
 * same Free assignor. Incoming items are added before outgoing ones. If the repository reports an
 * existing opening serial, that document is rewritten with the new items; otherwise a new one is
 * created.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Cheque;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Document;
using RENNOTIA.Valtelix.Application.Enums.Treasury;
using RENNOTIA.Valtelix.Application.Features.Treasury.Document.Commands;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Enums;
using RENNOTIA.Valtelix.Domain.Enums.Treasury;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Net.Mail;
using System.Security.Claims;
using System.Threading;
using System.Threading.Tasks;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Cheque.Commands;

internal sealed partial class CreateChequeOpeningDocumentCommandHandler : IRequestHandler<CreateChequeOpeningDocumentCommand, BaseCommandResponse<long>>
{
    #region Fields

    /// <summary>
    /// Supplies the unit of work. Handle asks it for one at the start of each call and reuses that
    /// one for every lookup.
    /// </summary>
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    /// <summary>
    /// Sends the update or create document command, which persists the items built here.
    /// </summary>
    private readonly IMediator _mediator;

    #endregion Fields

    #region Constructors

    public CreateChequeOpeningDocumentCommandHandler(IUnitOfWorkContext unitOfWorkContext, IMediator mediator)
    {
        #region Init Parameters

        _unitOfWorkContext = unitOfWorkContext;
        _mediator = mediator;

        #endregion Init Parameters
    }

    #endregion Constructors



    #region Methods

    public async Task<BaseCommandResponse<long>> Handle(CreateChequeOpeningDocumentCommand request, CancellationToken cancellationToken)
    {
        #region Init Parameters
        IUnitOfWork unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        #endregion Init Parameters
        // Holds every item of the single document. Both loops append to it, so incoming cheques
        // come first and outgoing ones follow, each in request order.
        var items = new List<TreasuryDocumentItemCommandDto>();
        foreach (var item in request.ChequesIn)
        {
            #region Init Parameters

            // A missing cash desk does not stop the item. Its name and detail code become null,
            // and its cheque subsidiary code falls back to 0.
            var cashDesk = await unitOfWork.CashDeskRepository.GetAsync(item.ToCashDeskCode);

            #endregion Init Parameters

            // The source is a Free assignor filled only from request-level codes, so every
            // incoming item shares the same source. The cheque number and date also serve as the
            // item's tracking code and tracking date.
            items.Add(new TreasuryDocumentItemCommandDto
            {
                Amount = item.Amount,
                ChequeIn = new ChequeInCommandDto
                {
                    BankName = item.BankName,
                    PhoneNo = item.PhoneNo,
                    Number = item.Number,
                    SayadId = item.SayadId,
                    Date = item.Date,
                    Summary = item.Summary,
                    Type = ChequeType.Opening,
                },
                CurrencyTypeCode = item.CurrencyTypeCode,
                CurrencyRate = item.CurrencyRate,
                TrsOperationType = TrsOperationType.Cheque_In,
                To = new AssignorCommandDto()
                {
                    Type = AssignorType.CashDesk,
                    Code = item.ToCashDeskCode,
                    Name = cashDesk?.Name,
                    SubsidiaryCode = cashDesk?.ChequeSubsidiaryAccountCode ?? 0,
                    DetailCode = cashDesk?.DetailAccountCode
                },
                From = new AssignorCommandDto()
                {
                    Type = AssignorType.Free,
                    SubsidiaryCode = request.SubsidiaryAccountCode,
                    DetailCode = request.DetailAccountCode,
                    CostCenterCode = request.CostCenterAccountCode,
                    ProjectCode = request.ProjectAccountCode
                },
                TrackingCode = item.Number,
                TrackingDate = item.Date?.GetSystemDate(),
                Summary= item.Summary,
                Code= item.ItemCode
            });
        }
        // Outgoing cheques mirror the incoming ones: the bank account is the source and the shared
        // Free assignor is the destination.
        foreach (var item in request.ChequesOut)
        {
            #region Init Parameters

            var chequeBook = await unitOfWork.ChequeBookRepository.GetAsync(item.ChequeBookCode);
            // The bank account is looked up by the cheque book's BankCode. Its payable-cheque
            // subsidiary code fills the source side, falling back to 0 when the account is not
            // found, and its detail code fills the source too.
            var bankAccount = await unitOfWork.BankAccountRepository.GetAsync(chequeBook.BankCode);

            #endregion Init Parameters

            items.Add(new TreasuryDocumentItemCommandDto
            {
                Amount = item.Amount,
                ChequeOut = new ChequeOutCommandDto
                {
                    ChequeBookCode = item.ChequeBookCode,
                    Number = item.Number,
                    SayadId = item.SayadId,
                    Date = item.Date,
                    Type = ChequeType.Opening,
                },
                CurrencyTypeCode = item.CurrencyTypeCode,
                CurrencyRate = item.CurrencyRate,
                TrsOperationType = TrsOperationType.Cheque_Out,
                From = new AssignorCommandDto()
                {
                    Type = AssignorType.BankAccount,
                    Code = chequeBook?.BankCode ?? 0,
                    Name = chequeBook?.BankName,
                    SubsidiaryCode = bankAccount?.PayableChequeSubsidiaryAccountCode ?? 0,
                    DetailCode = bankAccount?.DetailAccountCode
                },
                To = new AssignorCommandDto()
                {
                    Type = AssignorType.Free,
                    SubsidiaryCode = request.SubsidiaryAccountCode,
                    DetailCode = request.DetailAccountCode,
                    CostCenterCode = request.CostCenterAccountCode,
                    ProjectCode = request.ProjectAccountCode
                },
                TrackingCode = item.Number,
                TrackingDate = item.Date?.GetSystemDate(),
                Code = item.ItemCode
            });
        }
        // A serial above 0 is treated as an existing opening cheque document. A value of 0 or less
        // leads to creating a new one.
        long treasuryDocumentSerial = await unitOfWork.TreasuryDocumentRepository.GetChequeOpeningSerialAsync();
        if (treasuryDocumentSerial > 0)
        {
            // Only the header's Number is used, so the update keeps the existing document number.
            // First throws if the repository returns no header for the serial.
            var docHeader = (await unitOfWork.TreasuryDocumentRepository.GetAllHeaderAsync([treasuryDocumentSerial], 0)).First();
            var updateResult = await _mediator.Send(new UpdateTrsDocumentCommand
            {
                Date = request.Date,
                IssuerSystem = SystemModule.Treasury,
                Summary = request.Summary,
                Items = items,
                Type = 2,
                Serial = treasuryDocumentSerial,
                Number = docHeader.Number
            }, cancellationToken);
            // Data is the existing serial; only the message comes from the update result.
            return new BaseCommandResponse<long>()
            {
                Data = treasuryDocumentSerial,
                Message = updateResult.Message
            };
        }
        else
        {
            // Data here is whatever serial the create command returns.
            var newResult = await _mediator.Send(new CreateTrsDocumentCommand
            {
                Date = request.Date,
                IssuerSystem = SystemModule.Treasury,
                Summary = request.Summary,
                Items = items,
                Type = 2
            }, cancellationToken);
            return new BaseCommandResponse<long>()
            {
                Data = newResult.Data,
                Message = newResult.Message
            };
        }
    }
    #endregion Methods

}
