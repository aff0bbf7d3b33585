using FluentValidation;
using Mapster;
using MediatR;
using Microsoft.Extensions.Configuration;
using RENNOTIA.Valtelix.Application.Constants;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Contracts.IServices.IReports;
using RENNOTIA.Valtelix.Application.DTOs.Base.Factor;
using RENNOTIA.Valtelix.Application.DTOs.General.CurrencyType;
using RENNOTIA.Valtelix.Application.DTOs.General.Correspondent;
using RENNOTIA.Valtelix.Application.DTOs.Sale.ShopInvoice;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.DocumentType;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Store;
using RENNOTIA.Valtelix.Application.Enums.Sale;
using RENNOTIA.Valtelix.Application.Enums.WareHouse;
using RENNOTIA.Valtelix.Application.Features.Base.BaseFactor.Commands;
using RENNOTIA.Valtelix.Application.Features.Base.Container.Queries;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;


namespace RENNOTIA.Valtelix.Application.Features.Sale.ShopInvoice.Commands;

/// <summary>
/// POS cash-desk invoice. The store, shopping center and desk all come from the current cash desk,
/// not from the request.
/// </summary>
public class CreateShopInvoicePosCommand : ShopInvoicePosParamDto, IRequest<BaseCommandResponse<long>>
{

}

public class CreateShopInvoicePosCommandValidator : AbstractValidator<CreateShopInvoicePosCommand>
{
    public CreateShopInvoicePosCommandValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, ITokenHelper tokenHelper)
    {

        _ = RuleFor(x => x.CorrespondentCode)
              .Cascade(CascadeMode.Stop)
              .NotEmpty().WithMessage(translate.GetValue("پارامتر «طرف حساب» نامعتبر است"))
              .MustAsync(async (r, CorrespondentCode, cancellationToken)
                      => await unitOfWorkContext.GetUnitOfWork().CorrespondentRepository.IsExiteAsync(CorrespondentCode, cancellationToken))
              .WithMessage(translate.GetValue("طرف حساب تعریف نشده است"));


        // This validator checks only the correspondent and the products. The store and document
        // type come from server state.
        _ = RuleForEach(x => x.Items)
              .MustAsync(async (r, ProductCode, cancellationToken)
                      => await unitOfWorkContext.GetUnitOfWork().ProductRepository
                              .IsExiteAsync(ProductCode.ProductCode, cancellationToken))
              .WithMessage(translate.GetValue("کالا تعریف نشده است"));
    }
}

internal sealed class CreateShopInvoicePosCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITokenHelper tokenHelper, ITranslate translate, IMediator mediator)
    : IRequestHandler<CreateShopInvoicePosCommand, BaseCommandResponse<long>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;
    private readonly ITokenHelper _tokenHelper = tokenHelper;
    private readonly ITranslate _translate = translate;
    private readonly IMediator _mediator = mediator;

    public async Task<BaseCommandResponse<long>> Handle(CreateShopInvoicePosCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        var currentPosCashDesk = await unitOfWork.PosCashDeskRepository.GetCurrentAsync();
        var documentTypes = await unitOfWork.DocumentTypeRepository.GetAllAsync();

        // The fiscal year is the login's current year, even though the date is always now. Unlike
        // the shop command, this path never looks up or switches the year.
        var fiscalYear = _tokenHelper.LoginInfo.CurrentYear.ToShort(-1);
        // An input cost factor uses the document type with the lowest code under parent 1, and
        // every other type uses the lowest code under parent 10. If that parent has no types, the
        // document type is null.
        var documentType =
            request.Type == CashInvoiceType.InputCostFactor
            ? documentTypes.Result.Where(x => x.ParentCode == 1).OrderBy(x => x.Code).FirstOrDefault()
            : documentTypes.Result.Where(x => x.ParentCode == 10).OrderBy(x => x.Code).FirstOrDefault();


        var factorItems = new List<FactorItemParamDto>();
        foreach (var item in request.Items)
        {
            factorItems.Add(new FactorItemParamDto
            {
                Index = item.Index,
                Product = new FactorItemProductParamDto { Code = item.ProductCode, Id = item.ProductId, PropertyCode = item.ProductPropertyCode },
                UnitCode = item.UnitCode,
                Qty = item.Qty,
                Discount = item.Discount,
                SumPrice = item.SumPrice,
                Toll = item.Toll,
                Tax = item.Tax,
                ProductTrackingDate = item.ProductTrackingDate,
                ProductTrackingCode = item.ProductTrackingCode,
                ProductSerialNumber = item.ProductSerialNumber,
                ProductExpireDate = item.ProductExpireDate,
                BaseCode = item.BaseCode
            });
        }

        // The date and time are taken once so that both fields describe the same moment.
        var invoiceDate = DateTime.Now;
        var createCommand = new CreateFactorCommand()
        {
            IsShopMode = true,
            Date = invoiceDate,
            Time = invoiceDate.GetFullTime(),
            FiscalYear = fiscalYear,
            CurrencyType = new CurrencyTypeDto { Code = _tokenHelper.LoginInfo.BaseCurrencyCode },
            Correspondent = new CorrespondentDto { Code = request.CorrespondentCode },
            Store = new StoreDto { Code = currentPosCashDesk.StoreCode },
            CurrencyRate = 1m,
            DocumentType = documentType,
            ShoppingCenterCode = currentPosCashDesk.ShoppingCenterCode,
            PosCashDeskCode = currentPosCashDesk.Code,
            SaleSystemCode = 4,
            IsQtyRegistration = false,
            RegistrationType = _translate.GetValue("ثبت با تسویه"),
            Items = factorItems,
            CorrespondentTitle = request.CorrespondentTitle,
            CorrespondentTel = request.CorrespondentTel
        };

        // The settlements are sent only after the invoice exists, because they need its serial.
        // The invoice is not undone if settlement fails.
        var response = await _mediator.Send(createCommand, cancellationToken);
        if (request.Settlements != null && request.Settlements.Any())
        {
            _ = await _mediator.Send(new SettleShopInvoiceCommand
            {
                Serial = response.Data,
                Details = request.Settlements
            }, cancellationToken);
        }

        return new BaseCommandResponse<long>
        {
            Data = response.Data,
            Message = response.Message
        };
    }
}


internal class CreateShopInvoicePosCommandProfile : MapsterProfile
{
    public CreateShopInvoicePosCommandProfile()
    {

    }
}

public class CreateShopInvoicePosCommandCustomMapper(IConfiguration configuration, IReportRunnerService reportRunnerService)
    : MapsterTypeAdapterConfigurationHandler<CreateShopInvoicePosCommand, BaseCommandResponse<long>>(configuration, reportRunnerService)
{
    public override TypeAdapterConfig Configurations => TypeAdapterConfig<CreateShopInvoicePosCommand, BaseCommandResponse<long>>
              .NewConfig();

    protected override IEnumerable<ReportConfig>? BuildReports() => null;
}
