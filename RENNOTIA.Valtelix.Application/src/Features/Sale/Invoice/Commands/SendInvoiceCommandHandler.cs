/*
 * Sends unregistered sales invoices to the tax payers system and records each outcome. Connection
 * settings come from a key-value query over the mediator; the memory id and private key both go
 * through CodeStringDotNet. A date window and a controlled-only flag select the candidate serials,
 * which are optionally trimmed and filtered. The full invoices are then loaded and passed to the
 * tax payers service. Each returned record either stores tracking and tax ids or logs an error
 * row. The service response goes back to the caller unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using AutoMapper;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Contracts.IServices;
using RENNOTIA.Valtelix.Application.DTOs.General.KeyValue;
using RENNOTIA.Valtelix.Application.DTOs.Sale.Invoice;
using RENNOTIA.Valtelix.Application.DTOs.Sale.TaxPayers;
using RENNOTIA.Valtelix.Application.Enums;
using RENNOTIA.Valtelix.Application.Enums.Sale.Invoice;
using RENNOTIA.Valtelix.Application.Features.General.KeyValue.Queries;
using RENNOTIA.Valtelix.Application.Features.Sale.Invoice.Queries;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Sale.Invoice.Commands
{
    internal sealed class SendInvoiceCommandHandler : IRequestHandler<SendInvoiceCommand, BaseCommandResponse<List<SendInvoiceResultDto>>>
    {
        private IUnitOfWorkContext _unitOfWorkContext;
        private ITokenHelper _tokenHelper;
        private ITaxPayersService _taxpayersService;
        private IMediator _mediator;
        public SendInvoiceCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITokenHelper tokenHelper, ITaxPayersService taxpayersService, IMediator mediator)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _tokenHelper = tokenHelper;
            _taxpayersService = taxpayersService;
            _mediator = mediator;
        }

        public async Task<BaseCommandResponse<List<SendInvoiceResultDto>>> Handle(SendInvoiceCommand request, CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

            var taxPayersConfig = (await _mediator.Send(new GetTaxPayersKeyValueQuery(), cancellationToken)).Data;

            // An unparseable or missing Type becomes -1 before the cast to TaxSendType.
            var type = (TaxSendType)taxPayersConfig.Type.ToInt(-1);
            var memoryId = taxPayersConfig.MemoryId.CodeStringDotNet();
            var privateKey = taxPayersConfig.PrivateKey.CodeStringDotNet();
            var api = taxPayersConfig.Api;
            var user = taxPayersConfig.User;
            var pass = taxPayersConfig.Token;

            // Missing configured dates fall back to the login's fiscal-year start and to today's
            // date.
            var fromDate = taxPayersConfig.FromDate.GetSystemDate() ?? _tokenHelper.LoginInfo.StartSalMali;
            var toDate = taxPayersConfig.ToDate.GetSystemDate() ?? DateTime.Now.Date;
            // The request can only narrow the window. A request end of the 20th against a
            // configured end of the 30th gives the 20th. A later request end leaves the configured
            // end in place.
            if (request.ToDate.HasValue && request.ToDate < toDate)
                toDate = request.ToDate.Value;

            // بر اساس جدول کنترل شده
            var sendOnlyControlledKey = await _mediator.Send(new GetKeyValueQuery { Key = "TaxSendOnlyControled" });
            // A missing or unreadable key value is treated as false.
            var sendOnlyControlled = sendOnlyControlledKey.ToBool(false);
            var invoiceSerials =
                await unitOfWork.InvoiceRepository.GetTaxPayersUnRegisteredInvoiceAsync(fromDate, toDate, sendOnlyControlled.ToBool(false), true, request.IsPending ? InvoiceSendState.Pending : InvoiceSendState.Neutral);

            // A count of zero or less means no limit. Take runs before the Serials filter. With
            // Count 10 and a serial list, only listed serials among the first 10 candidates are
            // sent.
            if (request.Count > 0)
                invoiceSerials = invoiceSerials.Take(request.Count);

            if (request.Serials != null)
                invoiceSerials = invoiceSerials.Where(x => request.Serials.Contains(x.Serial));

            var invoices = (await _mediator.Send(new GetTaxPayersInvoiceQuery { InvoiceSerials = invoiceSerials.Select(x => x.Serial) }, cancellationToken)).Data;
            // For direct sending, the API address, user and token are replaced with empty strings.
            // Other types pass them as configured.
            var response = await _taxpayersService.SendAsync(invoices, memoryId, privateKey, type == TaxSendType.Direct ? "" : api, type == TaxSendType.Direct ? "" : user, type == TaxSendType.Direct ? "" : pass, type);
            
            // A service error or null data throws before any repository write, so no invoice is
            // marked.
            if (response.Error || response.Data == null)
                throw new ApplicationException(response.Message);

            foreach (var record in response.Data)
            {
                // A record without a reference number is logged as an error with its description.
                // Otherwise its reference number and tax id are stored against the invoice serial.
                if (record.ReferenceNumber.IsEmpty())
                    await unitOfWork.InvoiceRepository.InsertTaxPayersErrorAsync(record.FactorSerial, record.Description);
                else
                    await unitOfWork.InvoiceRepository.UpdateTaxPayersTrackingIdAsync(record.FactorSerial, record.ReferenceNumber, record.TaxId);
            }

            return response;
        }
    }
}
