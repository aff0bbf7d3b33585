/*
 * Creates a sale invoice by translating the invoice request into the generic factor creation
 * command and sending it through the mediator. Items are copied one by one into factor item DTOs.
 * Header references are wrapped as DTOs holding only their codes, and a few values are fixed
 * rather than taken from the request. The factor command's handler does the actual creation, and
 * only its Data and Message are passed back to the caller.
 */
namespace RENNOTIA.Valtelix.Application.Features.Sale.Invoice.Commands;

internal sealed class CreateInvoiceCommandHandler : IRequestHandler<CreateInvoiceCommand, BaseCommandResponse<long>>
{
    private readonly ITokenHelper _tokenHelper;
    private readonly IMediator _mediator;

    public CreateInvoiceCommandHandler(ITokenHelper tokenHelper,
                                       IMediator mediator)
    {
        _tokenHelper = tokenHelper;
        _mediator = mediator;
    }

    public async Task<BaseCommandResponse<long>> Handle(CreateInvoiceCommand request, CancellationToken cancellationToken)
    {
        // The fiscal year is taken from the login token; the request has no field that can change
        // it.
        short fiscalYear = _tokenHelper.LoginInfo.CurrentYear.ToShort();

        // Items are copied in request order with their Index kept. Items must not be null, since
        // foreach over null throws; an empty list yields a factor command with no items.
        var factorItems = new List<FactorItemParamDto>();
        foreach (var item in request.Items)
        {
            // The copy is field by field. The product DTO carries only Id, with no other product
            // fields set here.
            factorItems.Add(new FactorItemParamDto
                                {
                                    Index = item.Index,
                                    Product = new FactorItemProductParamDto
                                                  {
                                                      Id = item.ProductId,
                                                  },
                                    UnitCode = item.UnitCode,
                                    Qty = item.Qty,
                                    QtyInMainUnit = item.QtyInMainUnit,
                                    ProductExpireDate = item.ProductExpireDate,
                                    ProductTrackingCode = item.ProductTrackingCode,
                                    ProductTrackingDate = item.ProductTrackingDate,
                                    ProductSerialNumber = item.ProductSerialNumber,
                                    SumPrice = item.SumPrice,
                                    Discount = item.Discount,
                                    Tax = item.Tax,
                                    Toll = item.Toll,
                                    Summary = item.Summary
                                });
        }

        // Document type, store, correspondent and currency type are each passed as a DTO with only
        // Code filled. SaleSystemCode is fixed at 1, IsQtyRegistration at false and
        // RegistrationType at a constant text, so every invoice created here gets those values
        // whatever the request holds.
        var createFactorCommand = new Base.BaseFactor.Commands.CreateFactorCommand
                                      {
                                          DocumentType = new DTOs.WareHouse.DocumentType.DocumentTypeDto
                                                             {
                                                                 Code = request.DocumentTypeCode
                                                             },
                                          Store = new DTOs.WareHouse.Store.StoreDto
                                                      {
                                                          Code = request.StoreCode
                                                      },
                                          Correspondent = new DTOs.General.Correspondent.CorrespondentDto
                                                              {
                                                                  Code = request.CorrespondentCode
                                                              },
                                          CurrencyType = new DTOs.General.CurrencyType.CurrencyTypeDto
                                                             {
                                                                 Code = request.CurrencyTypeCode
                                                             },
                                          CurrencyRate = request.CurrencyRate,
                                          Number = request.Number,
                                          Serial = request.Serial,
                                          Date = request.Date,
                                          Time = request.Time,
                                          ReferenceCode = request.ReferenceCode,
                                          FiscalYear = fiscalYear,
                                          Summary = request.Summary,
                                          ProductDeliveryAddress = request.ProductDeliveryAddress,
                                          Correspondent2Code = request.Correspondent2Code,
                                          CorrespondentTel = request.CorrespondentTel,
                                          CorrespondentTitle = request.CorrespondentTitle,
                                          SaleSystemCode = 1,
                                          Items = factorItems,
                                          IsQtyRegistration = false,
                                          RegistrationType = "ثبت بدون تسویه",
                                          MarketerCode = request.MarketerCode,
                                          ShoppingCenterCode = request.ShoppingCenterCode
                                      };

        // The cancellation token is forwarded with the factor command, and the result's Data is a
        // long matching this handler's response type.
        var createResult = await _mediator.Send(createFactorCommand, cancellationToken);

        // A new response is built from Data and Message alone; nothing else from the factor result
        // is carried over.
        return new BaseCommandResponse<long>
                   {
                       Data = createResult.Data,
                       Message = createResult.Message
                   };
    }
}
