/*
 * Asks the tax-payers service about invoices already sent but not yet registered. Settings are
 * read through a mediator query, and the memory id and private key are passed through
 * CodeStringDotNet. The unregistered sent invoices are loaded from one of two repository queries,
 * and their tracking ids go to InquiryAsync. The service's response is returned unchanged when it
 * succeeds.
 */
namespace RENNOTIA.Valtelix.Application.Features.Sale.Invoice.Commands;

internal sealed class InquiryInvoiceCommandHandler : IRequestHandler<InquiryInvoiceCommand, BaseCommandResponse<List<InquiryResultDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITaxPayersService _taxpayersService;
    private readonly ITranslate _translate;
    private readonly IMediator _mediator;

    public InquiryInvoiceCommandHandler(IUnitOfWorkContext unitOfWorkContext,
                                        ITaxPayersService taxpayersService,
                                        ITranslate translate,
                                        IMediator mediator)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _taxpayersService = taxpayersService;
        _translate = translate;
        _mediator = mediator;
    }

    public async Task<BaseCommandResponse<List<InquiryResultDto>>> Handle(InquiryInvoiceCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // خواندن تنظیمات سامانه مودیان
        var setting = (await _mediator.Send(new GetTaxPayersKeyValueQuery(), cancellationToken)).Data;

        // The setting's Type is converted to an int and cast to TaxSendType, which InquiryAsync
        // receives alongside the Api, User and Token settings.
        var sendType = (TaxSendType)setting.Type.ToInt();
        var memoryId = setting.MemoryId.CodeStringDotNet();
        var privateKey = setting.PrivateKey.CodeStringDotNet();

        IEnumerable<SerialCertainedDto> unRegisteredInvoices = null;

        // IsFromXls picks the Xls query; both queries receive ToDate and the Sent state.
        if (request.IsFromXls)
        {
            unRegisteredInvoices = await unitOfWork.InvoiceRepository.GetTaxPayersUnRegisteredInvoiceXlsAsync(toDate: request.ToDate,
                                                                                                               invoiceSendState: InvoiceSendState.Sent);
        }
        else
        {
            unRegisteredInvoices = await unitOfWork.InvoiceRepository.GetTaxPayersUnRegisteredInvoiceAsync(toDate: request.ToDate,
                                                                                                               invoiceSendState: InvoiceSendState.Sent);
        }

        var inquiryIds = unRegisteredInvoices.Select(x => x.TaxPayersTrackingId);

        // No tracking ids means nothing to ask about, so the handler throws instead of calling the
        // service with an empty list.
        if (!inquiryIds.Any())
        {
            throw new ApplicationException(_translate.GetValue("صورتحساب ارسال شده ای پیدا نشد"));
        }

        var inquiryResult = await _taxpayersService.InquiryAsync(inquiryIds, memoryId, privateKey, setting.Api, setting.User, setting.Token, sendType);

        // A service error or a null Data both become an ApplicationException carrying the
        // service's message, so a returned response always has Data and no error flag.
        if (inquiryResult.Error || inquiryResult.Data is null)
            throw new ApplicationException(inquiryResult.Message);

        return inquiryResult;
    }
}
