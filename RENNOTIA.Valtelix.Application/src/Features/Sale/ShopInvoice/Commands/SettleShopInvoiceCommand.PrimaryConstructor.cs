/*
 * Replaces the whole set of settlements on a shop invoice. Handle resolves the fiscal year and
 * checks payment methods against the invoice's sale model. It then deletes all existing
 * settlements for the serial and year and inserts one ShopSettlement per detail. A rejected method
 * throws before the delete, leaving the old rows in place, while null or empty Details just clears
 * them.
 */
using System.Collections.Generic;

using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Sale.ShopInvoice;
using RENNOTIA.Valtelix.Application.Enums;
using RENNOTIA.Valtelix.Application.Enums.Sale;
using RENNOTIA.Valtelix.Application.Enums.WareHouse;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Sale;
using RENNOTIA.Valtelix.Domain.Enums.Sale;

using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Sale.ShopInvoice.Commands;

public class SettleShopInvoiceCommand : IRequest<BaseCommandResponse<bool>>
{
    public long Serial { get; set; }
    public short FiscalYear { get; set; }
    public IEnumerable<ShopInvoiceSettlementItemParamDto> Details { get; set; }
    public short? SaleSystemCode { get; set; }
}

internal sealed class SettleShopInvoiceCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITokenHelper tokenHelper, ITranslate translate) : IRequestHandler<SettleShopInvoiceCommand, BaseCommandResponse<bool>>
{
    public async Task<BaseCommandResponse<bool>> Handle(SettleShopInvoiceCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();
        // A FiscalYear of 0 falls back to the logged-in user's current year, and that year is used
        // for validation, deletion and insertion alike.
        var fiscalYear = request.FiscalYear == 0 ? tokenHelper.LoginInfo.CurrentYear.ToShort() : request.FiscalYear;

        await ValidateMeldevikPaymentMethodsAsync(request, fiscalYear);

        await unitOfWork.ShopSettlementRepository.DeleteAsync(request.Serial, fiscalYear);

        foreach (var item in request.Details ?? Enumerable.Empty<ShopInvoiceSettlementItemParamDto>())
        {
            // A missing or non-positive Type becomes Cash, and any non-null PosCode forces POS,
            // e.g. no Type plus a PosCode gives POS.
            var type = item.Type.HasValue && item.Type.Value > 0 ? item.Type.Value : PosInvoiceSettlementType.Cash;

            if (item.PosCode is not null)
                type = PosInvoiceSettlementType.POS;

            // PosCode is stored only if it converts to a positive number, so an item can be typed
            // POS yet saved with a null PosCode.
            var setllement = new ShopSettlement(type, request.Serial, fiscalYear, item.Amount, item.PosCode.ToLong() > 0 ? item.PosCode : null, item.TrackingCode, item.TrackingDate);

            await unitOfWork.ShopSettlementRepository.InsertAsync(setllement);
        }

        return new BaseCommandResponse<bool> { Data = true, Message = translate.GetValue("تسویه فروشگاهی با موفقیت انجام شد") };
    }

    private async Task ValidateMeldevikPaymentMethodsAsync(SettleShopInvoiceCommand request, short fiscalYear)
    {
        // The sale-model check applies only in the Meldevik module and only to existing,
        // non-pre-invoice Meldevik invoices; every other case passes unchecked.
        if (tokenHelper.LoginInfo.ActiveModule != GheyasModule.Meldevik)
            return;

        if (request.Details == null || request.Details.Any().Not())
            return;

        var unitOfWork = unitOfWorkContext.GetUnitOfWork();
        var factor = (await unitOfWork.BaseFactorRepository.GetHeaderAsync(request.Serial, fiscalYear)).FirstOrDefault();

        if (factor == null)
            return;

        // -1 marks a header without a usable sale system code, and only then does the request's
        // SaleSystemCode stand in.
        var saleSystemCode = factor.SaleSystemCode.ToShort(-1);

        if (saleSystemCode == -1 && request.SaleSystemCode.HasValue)
            saleSystemCode = request.SaleSystemCode.Value;

        if (saleSystemCode != ShopSystemType.Meldevik.ToInt(-1).ToShort(-1))
            return;

        if (factor.DocumentTypeParentCode == SaleDocumentTypeParent.PreInvoice.ToInt(-1))
            return;

        var saleModelCode = await unitOfWork.BaseFactorRepository.GetSaleModelCodeAsync(request.Serial, fiscalYear);

        // A non-positive sale model code or an unknown sale model skips the check entirely.
        if (saleModelCode <= 0)
            return;

        var saleModel = await unitOfWork.SaleModelRepository.GetAsync(saleModelCode);

        if (saleModel is null)
            return;

        // Types are resolved as in Handle. The first detail that the CanPayByCash or CanPayByPos
        // flag forbids aborts the settlement, and other types are never checked.
        foreach (var item in request.Details)
        {
            var type = item.Type.HasValue && item.Type.Value > 0 ? item.Type.Value : PosInvoiceSettlementType.Cash;

            if (item.PosCode is not null)
                type = PosInvoiceSettlementType.POS;

            if (type == PosInvoiceSettlementType.Cash && saleModel.CanPayByCash.Not())
                throw new ApplicationException(translate.GetValue("ثبت نقدی در مدل فروش انتخابی مجاز نیست"));

            if (type == PosInvoiceSettlementType.POS && saleModel.CanPayByPos.Not())
                throw new ApplicationException(translate.GetValue("پرداخت با کارت‌خوان در مدل فروش انتخابی مجاز نیست"));
        }
    }
}
