/*
 * Asks the taxpayers service for the status of invoices that are already in the Sent state.
 * Settings are read through a mediator query, and the memory id and private key go through
 * CodeStringDotNet before use. IsFromXls picks which repository query lists the sent invoices up
 * to ToDate. Their tracking ids go to the service in one call, and its response is returned
 * unchanged. If no sent invoices are found, or the service reports an error or returns no data, an
 * ApplicationException is thrown.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Contracts.IServices;
using RENNOTIA.Valtelix.Application.DTOs.Sale.TaxPayers;
using RENNOTIA.Valtelix.Application.Enums;
using RENNOTIA.Valtelix.Application.Enums.Sale.Invoice;
using RENNOTIA.Valtelix.Application.Features.General.KeyValue.Queries;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Sale.Invoice.Commands;

public class InquiryInvoiceCommand : IRequest<BaseCommandResponse<List<InquiryResultDto>>>
{
    /// <summary>
    /// When null, it is passed as null to the repository queries.
    /// </summary>
    public DateTime? ToDate { get; set; }
    public bool IsFromXls { get; set; }
}

internal sealed class InquiryInvoiceCommandHandler(
    IUnitOfWorkContext unitOfWorkContext,
    ITaxPayersService taxpayersService,
    ITranslate translate,
    IMediator mediator)
    : IRequestHandler<InquiryInvoiceCommand, BaseCommandResponse<List<InquiryResultDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;
    private readonly ITaxPayersService _taxpayersService = taxpayersService;
    private readonly ITranslate _translate = translate;
    private readonly IMediator _mediator = mediator;

    public async Task<BaseCommandResponse<List<InquiryResultDto>>> Handle(InquiryInvoiceCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        var settingRequest = new GetTaxPayersKeyValueQuery();
        var setting = (await _mediator.Send(settingRequest, cancellationToken)).Data;
        // The numeric Type setting is cast straight to TaxSendType.
        var sendType = (TaxSendType)setting.Type.ToInt(-1);
        var memoryId = setting.MemoryId.CodeStringDotNet();
        var privateKey = setting.PrivateKey.CodeStringDotNet();

        var xlsInvoices = default(IEnumerable<DTOs.Sale.Invoice.SerialCertainedDto>);

        if (request.IsFromXls)
        {
            xlsInvoices = await unitOfWork.InvoiceRepository.GetTaxPayersUnRegisteredInvoiceXlsAsync(
                null,
                request.ToDate,
                sendState: InvoiceSendState.Sent);
        }
        else
        {
            xlsInvoices = await unitOfWork.InvoiceRepository.GetTaxPayersUnRegisteredInvoiceAsync(
                null,
                request.ToDate,
                sendState: InvoiceSendState.Sent);
        }
        // The query is deferred: Any enumerates it here and the service enumerates it again.
        var taxIds = xlsInvoices.Select(x => x.TaxPayersTrackingId);

        if (taxIds.Any().Not())
        {
            throw new ApplicationException(_translate.GetValue("صورتحساب ارسال شده ای پیدا نشد"));
        }

        var response = await _taxpayersService.InquiryAsync(taxIds, memoryId, privateKey, setting.Api, setting.User,
            setting.Token, sendType);

        if (response.Error || response.Data == null)
        {
            // The service's own message becomes the exception text.
            throw new ApplicationException(response.Message);
        }

        return response;
    }
}
