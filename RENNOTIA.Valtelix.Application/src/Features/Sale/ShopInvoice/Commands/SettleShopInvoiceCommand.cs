using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Sale.ShopInvoice;
using RENNOTIA.Valtelix.Application.Enums;
using RENNOTIA.Valtelix.Application.Enums.Sale;
using RENNOTIA.Valtelix.Application.Enums.WareHouse;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Sale;
using System.Collections.Generic;

namespace RENNOTIA.Valtelix.Application.Features.Sale.ShopInvoice.Commands;

/// <summary>
/// فرمان تسویه فاکتور فروش فروشگاهی
/// </summary>
public class SettleShopInvoiceCommand : IRequest<BaseCommandResponse<bool>>
{
    /// <summary>
    /// 0 means the login's current fiscal year is used.
    /// </summary>
    public long Serial { get; set; }
    public short FiscalYear { get; set; }
    /// <summary>
    /// Each item becomes one settlement row. An empty list removes the invoice's settlements and
    /// adds none.
    /// </summary>
    public IEnumerable<ShopInvoiceSettlementItemParamDto>? Details { get; set; }
    /// <summary>
    /// If provided, overrides the value of SaleSystemCode from the invoice
    /// this is necessary for return from the canceled invoice
    /// otherwise we should set this to null
    /// </summary>
    public short? SaleSystemCode { get; set; }
}

/// <summary>
/// Replaces all settlements of an invoice. Existing rows are deleted first, then one row is
/// inserted per detail.
/// </summary>
internal sealed class SettleShopInvoiceCommandHandler : IRequestHandler<SettleShopInvoiceCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITokenHelper _tokenHelper;
    private readonly ITranslate _translate;

    public SettleShopInvoiceCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITokenHelper tokenHelper,ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _tokenHelper       = tokenHelper;
        _translate         = translate;
    }

    public async Task<BaseCommandResponse<bool>> Handle(SettleShopInvoiceCommand request, CancellationToken cancellationToken)
    {
        IUnitOfWork unitOfWork  = _unitOfWorkContext.GetUnitOfWork();
        short       fiscalYear  = request.FiscalYear == 0 ? _tokenHelper.LoginInfo.CurrentYear.ToShort(-1) : request.FiscalYear;

        // Runs before the delete, so a rejected payment method leaves the existing settlements
        // untouched.
        await ValidateMeldevikPaymentMethodsAsync(request, fiscalYear);

        await unitOfWork.ShopSettlementRepository.DeleteAsync(request.Serial,fiscalYear);

        foreach (var x in request.Details ?? Enumerable.Empty<ShopInvoiceSettlementItemParamDto>())
        {
            // A missing or non-positive Type counts as cash. A positive PosCode overrides Type to
            // card reader, so Type Cash with PosCode 3 is stored as Pos.
            // ValidateMeldevikPaymentMethodsAsync repeats this rule, and the two must stay in step.
            var type = x.Type is > 0 ? x.Type.Value : Domain.Enums.Sale.PosInvoiceSettlementType.Cash;
            if (x.PosCode is > 0)
                type = Domain.Enums.Sale.PosInvoiceSettlementType.Pos;

            var settlement = new ShopSettlement(type
                , request.Serial, fiscalYear,x.Amount,x.PosCode > 0 ? x.PosCode : null, x.TrackingCode, x.TrackingDate);
            await unitOfWork.ShopSettlementRepository.InsertAsync(settlement);
        }

        return new BaseCommandResponse<bool> { Data = true, Message = _translate.GetValue("تسویه فروشگاهی با موفقیت انجام شد") };
    }

    /// <summary>
    /// Checks only Meldevik logins on Meldevik-system invoices that are not pre-invoices and have a sale
    /// model. Every other case returns without checking.
    /// </summary>
    private async Task ValidateMeldevikPaymentMethodsAsync(SettleShopInvoiceCommand request,short fiscalYear)
    {
        if (_tokenHelper.LoginInfo.ActiveModule != ValtelixModule.Meldevik)
            return;

        if (request.Details == null || request.Details.Any().Not())
            return;

        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        var factor = (await unitOfWork.BaseFactorRepository.GetHeaderAsync([request.Serial], fiscalYear)).FirstOrDefault();
        if (factor is null)
            return;

        // The request value wins over the sale system code stored on the invoice.
        var saleSystemCode = request.SaleSystemCode ?? factor.SaleSystemCode.ToShort(-1);
        if (saleSystemCode != ShopSystemType.Meldevik.ToInt(-1).ToShort(-1))
            return;

        if (factor.DocumentTypeParentCode == SaleDocumentTypeParent.PreInvoice.ToInt(-1))
            return;

        short saleModelCode = await unitOfWork.BaseFactorRepository.GetSaleModelCodeAsync(request.Serial, fiscalYear);
        if (saleModelCode <= 0)
            return;

        var saleModel = await unitOfWork.SaleModelRepository.GetAsync(saleModelCode);
        if (saleModel is null)
            return;

        foreach (var settlement in request.Details)
        {
            var type = settlement.Type is > 0 ? settlement.Type.Value : Domain.Enums.Sale.PosInvoiceSettlementType.Cash;
            if (settlement.PosCode is > 0)
                type = Domain.Enums.Sale.PosInvoiceSettlementType.Pos;

            if (type == Domain.Enums.Sale.PosInvoiceSettlementType.Cash && !saleModel.CanPayByCash)
                throw new ApplicationException(_translate.GetValue("ثبت نقدی در مدل فروش انتخابی مجاز نیست"));

            if (type == Domain.Enums.Sale.PosInvoiceSettlementType.Pos && !saleModel.CanPayByPos)
                throw new ApplicationException(_translate.GetValue("پرداخت با کارت‌خوان در مدل فروش انتخابی مجاز نیست"));
        }
    }
}
