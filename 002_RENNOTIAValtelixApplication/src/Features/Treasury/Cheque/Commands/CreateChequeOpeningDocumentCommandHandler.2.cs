using MediatR;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Utils;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.Persistence;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Document;
using RENNOTIA.Valtelix.Application.Enums.Treasury;
using RENNOTIA.Valtelix.Application.Features.Treasury.Document.Commands;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Treasury;
using RENNOTIA.Valtelix.Domain.Enums;
using RENNOTIA.Valtelix.Domain.Enums.Treasury;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Cheque;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Cheque.Commands
{
    /// <summary>
    /// Builds one treasury document holding every opening cheque, received and issued, against the
    /// single person account given in the request.
    /// </summary>
    internal sealed class CreateChequeOpeningDocumentCommandHandler : IRequestHandler<CreateChequeOpeningDocumentCommand, BaseCommandResponse<long>>
    {
        private readonly IUnitOfWorkContext __unitOfWorkContext;
        private readonly IMediator __mediator;
        public CreateChequeOpeningDocumentCommandHandler(IUnitOfWorkContext unitOfWorkContext, IMediator mediator)
        {
            this.__unitOfWorkContext = unitOfWorkContext;
            this.__mediator = mediator;
        }

        public async Task<BaseCommandResponse<long>> Handle(CreateChequeOpeningDocumentCommand request, CancellationToken cancellationToken)
        {
            var unitOfWork = this.__unitOfWorkContext.GetUnitOfWork();

            List<TreasuryDocumentItemCommandDto> items = new();
            foreach (var item in request.ChequesIn)
            {
                // A missing cash desk is tolerated: name and detail stay null and the subsidiary
                // code falls back to 0.
                var toCashDesk = await unitOfWork.CashDeskRepository.GetAsync(item.ToCashDeskCode);
                items.Add(new TreasuryDocumentItemCommandDto
                {
                    Amount = item.Amount,
                    ChequeIn = new ChequeInCommandDto { BankName = item.BankName, PhoneNo = item.PhoneNo, Number = item.Number, SayadId = item.SayadId, Date = item.Date, Summary = item.Summary, Type = ChequeType.Opening },
                    CurrencyTypeCode = item.CurrencyTypeCode,
                    CurrencyRate = item.CurrencyRate,
                    TrsOperationType = TrsOperationType.ChequeIn,
                    To = new AssignorCommandDto { Type = AssignorType.CashDesk, Code = item.ToCashDeskCode, Name = toCashDesk?.Name, SubsidiaryCode = toCashDesk?.ChequeSubsidiaryAccountCode ?? 0, DetailCode = toCashDesk?.DetailAccountCode },
                    From = new AssignorCommandDto { Type = AssignorType.Person, SubsidiaryCode = request.SubsidiaryAccountCode, DetailCode = request.DetailAccountCode, CostCenterCode = request.CostCenterAccountCode, ProjectCode = request.ProjectAccountCode },
                    TrackingCode = item.Number,
                    TrackingDate = item.Date.HasValue ? item.Date.GetValueOrDefault().GetSystemDate() : null,
                    Summary = item.Summary,
                    Code = item.ItemCode
                });
            }

            foreach (var item in request.ChequesOut)
            {
                // chequeBook is dereferenced on the next line, so an unknown cheque book code
                // throws here even though later lines use null-conditional access.
                var chequeBook = await unitOfWork.ChequeBookRepository.GetAsync(item.ChequeBookCode);
                var bankAccount = await unitOfWork.BankAccountRepository.GetAsync(chequeBook.BankCode);
                items.Add(new TreasuryDocumentItemCommandDto
                {
                    Amount = item.Amount,
                    ChequeOut = new ChequeOutCommandDto { ChequeBookCode = item.ChequeBookCode, Number = item.Number, SayadId = item.SayadId, Date = item.Date, Type = ChequeType.Opening },
                    CurrencyTypeCode = item.CurrencyTypeCode,
                    CurrencyRate = item.CurrencyRate,
                    TrsOperationType = TrsOperationType.ChequeOut,
                    From = new AssignorCommandDto { Type = AssignorType.BankAccount, Code = chequeBook?.BankCode ?? 0, Name = chequeBook?.BankName, SubsidiaryCode = bankAccount?.PayableChequeSubsidiaryAccountCode ?? 0, DetailCode = bankAccount?.DetailAccountCode },
                    To = new AssignorCommandDto { Type = AssignorType.Person, SubsidiaryCode = request.SubsidiaryAccountCode, DetailCode = request.DetailAccountCode, CostCenterCode = request.CostCenterAccountCode, ProjectCode = request.ProjectAccountCode },
                    TrackingCode = item.Number,
                    TrackingDate = item.Date.HasValue ? item.Date.GetValueOrDefault().GetSystemDate() : null,
                    Code = item.ItemCode
                });
            }
            // There is at most one cheque opening document; a positive serial means it exists and
            // is rewritten with the full item list instead of creating a second one.
            var treasuryDocumentSerial = await unitOfWork.TreasuryDocumentRepository.GetChequeOpeningSerialAsync();

            if (treasuryDocumentSerial > 0)
            {
                // First() throws if the header lookup returns nothing for a serial the repository
                // just reported.
                var doc = (await unitOfWork.TreasuryDocumentRepository.GetAllHeaderAsync(new[] { treasuryDocumentSerial })).First();
                var updateRequest = new UpdateTrsDocumentCommand
                {
                    Date = request.Date,
                    IssuerSystem = SystemModule.Treasury,
                    Summary = request.Summary,
                    Items = items,
                    Type = 2,
                    Serial = treasuryDocumentSerial,
                    Number = doc.Number
                };
                var updateResponse = await this.__mediator.Send(updateRequest, cancellationToken);
                return new BaseCommandResponse<long> { Data = treasuryDocumentSerial, Message = updateResponse.Message };
            }

            var createRequest = new CreateTrsDocumentCommand
            {
                Date = request.Date,
                IssuerSystem = SystemModule.Treasury,
                Summary = request.Summary,
                Items = items,
                Type = 2
            };

            var response = await this.__mediator.Send(createRequest, cancellationToken);
            return new BaseCommandResponse<long> { Data = response.Data, Message = response.Message };

        }
    }
}
