/*
 * Validates SetMelroriaInvoiceChargeCommand against the settings stored in section
 * "SefarooService". The command must carry an InvoiceCharge. Its key must be non-empty and match a
 * key already in that section. Its product code must not belong to another setting with a
 * different key. Each async rule loads the section again through a fresh GetUnitOfWork call, and
 * the two async rules run only when InvoiceCharge is present.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Features.General.KeyValue.Commands;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.KeyValue;
using System.Text.Json;

namespace RENNOTIA.Valtelix.Application.Features.General.KeyValue.Validators;

public class SetMelroriaInvoiceChargeCommandValidator : AbstractValidator<SetMelroriaInvoiceChargeCommand>
{
    public SetMelroriaInvoiceChargeCommandValidator(IUnitOfWorkContext unitOfWorkContext)
    {
        RuleFor(x => x.InvoiceCharge).NotNull().WithMessage("اطلاعات الزامی است");
        // Only keys that already exist in the section pass, so this validator rejects a brand-new
        // key.
        RuleFor(x => x.InvoiceCharge.Key).NotEmpty().WithMessage("کلید الزامی است").MustAsync(async (key, cancellation) =>
        {
            var keyValues = await unitOfWorkContext.GetUnitOfWork().KeyValueRepository.GetBySectionAsync("SefarooService", null);
            return keyValues is not null && keyValues.Any(x => x.Key == key);
        }).WithMessage("کلید ثبت تنظیمات یافت نشد یا معتبر نیست")
        .When(x => x.InvoiceCharge is not null);

        RuleFor(x => x.InvoiceCharge).MustAsync(async (invoiceCharge, cancellation) =>
        {
            var keyValues = await unitOfWorkContext.GetUnitOfWork().KeyValueRepository.GetBySectionAsync("SefarooService", null);
            if (keyValues is null)
                return true;
            
            // Each stored value is parsed as InvoiceChargeSettingDto JSON.
            var invoiceChargeSettings = keyValues.Select(item => JsonSerializer.Deserialize<InvoiceChargeSettingDto>(item.Value)).ToList();
            // Stored {Key A, ProductCode 5}: a command with key B and product 5 fails, but key A
            // with product 5 passes, because a setting may keep its own product.
            return !invoiceChargeSettings.Any(d => d.ProductCode == invoiceCharge.ProductCode && d.Key != invoiceCharge.Key); 
        }).WithMessage("این کالا قبلاً در تنظیمات استفاده شده است")
        .When(x => x.InvoiceCharge is not null);
    }
}
