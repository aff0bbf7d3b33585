/*
 * Validates product create and update data with FluentValidation. It checks lengths and empty
 * values on text fields. Async rules compare the unit, group, store and secondary-unit codes with
 * the repositories of one unit of work, taken once in the constructor and kept in the rule
 * closures. Cross-field rules tie serial tracking to decimal units, secondary units and barcode
 * type. Every failure carries a translated message.
 */
using FluentValidation;
using Microsoft.Extensions.Configuration;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Enums;
using RENNOTIA.Shared.Common.Models;


namespace RENNOTIA.Valtelix.Application.Features.WareHouse.Product.Commands;

internal sealed class ProductCommandValidator : AbstractValidator<DTOs.WareHouse.Product.ProductCommandDto>
{
    public ProductCommandValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, IConfiguration configuration)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        RuleFor(p => p.Name)
            .Cascade(CascadeMode.Stop)
            .NotEmpty().WithMessage(translate.GetValue("نام کالا درست وارد نشده است"))
            .MaximumLength(200).WithMessage(translate.GetValue("تعداد کاراکترهای وارد شده برای نام کالا بیش از حد مجاز است"));

        RuleFor(p => p.Summary)
            .MaximumLength(400).WithMessage(translate.GetValue("تعداد کاراکترهای وارد شده برای توضیحات کالا بیش از حد مجاز است"));

        // Stop cascade lets an empty id fail first, so Contains never runs on it. A 60-character
        // id containing a space reports only the character message, because the length check comes
        // last.
        RuleFor(p => p.Id)
            .Cascade(CascadeMode.Stop)
            .NotEmpty().WithMessage(translate.GetValue("شناسه کالا وارد نشده است"))
            .Must(id => !id.Contains(" ") && !id.Contains("-") && !id.Contains(","))
            .WithMessage(translate.GetValue("در فیلد شناسه از کاراکتر فاصله و ' - ' و ' - ' نمیتوان استفاده کرد"))
            .MaximumLength(50).WithMessage(translate.GetValue("تعداد کاراکترهای وارد شده برای شناسه کالا بیش از حد مجاز است"));

        RuleFor(p => p.UnitCode)
            .Cascade(CascadeMode.Stop)
            .GreaterThan(0).WithMessage(translate.GetValue("واحد اصلی کالا را انتخاب نمایید"))
            .DependentRules(() =>
            {
                // This rule is reached only when UnitCode passed its greater-than-zero check. A
                // unit with DecimalCount above zero cannot be combined with Serial tracking.
                RuleFor(p => p)
                    .CustomAsync(async (command, context, token) =>
                    {
                        var unit = await unitOfWork.UnitRepository.GetAsync(command.UnitCode);
                        if (unit == null)
                        {
                            context.AddFailure(translate.GetValue("واحد اصلی کالا وجود ندارد"));
                        }
                        else if (unit.DecimalCount > 0 && command.TrackingStates != null)
                        {
                            if (command.TrackingStates.Exists(x => x == ProductTrackingState.Serial))
                            {
                                context.AddFailure(translate.GetValue("واحد کالا با وضعیت رهگیری سریال نمی تواند رقم اعشار داشته باشد"));
                            }
                        }
                    });
            });

        RuleFor(p => p.GroupCode)
            .Cascade(CascadeMode.Stop)
            .GreaterThan(0).WithMessage(translate.GetValue("گروه کالا را انتخاب نمایید"))
            .MustAsync(async (groupCode, token) => await unitOfWork.ProductGroupRepository.CheckCodeExistsAsync(groupCode)).WithMessage(translate.GetValue("گروه کالا وجود ندارد"));


        RuleFor(p => p.TaxTypeCode)
            .NotEmpty().WithMessage(translate.GetValue("نوع ارزش افزوده را انتخاب نمایید"));

        When(a => a.IsServices, () =>
        {
            // Only service products need a sales subsidiary code above zero.
            RuleFor(p => p.SaleServiceAccount.SubsidiaryCode)
                .GreaterThan(0).WithMessage(translate.GetValue("کد معین فروش خدمات را وارد نمایید و یا در قسمت تنظیمات، حسابداری، حساب های پیش فرض خدمات را وارد نمایید"));

        });


        // The null-conditional count makes a null store list skip this block. Each store code is
        // checked one by one, with one failure per missing code.
        When(a => a.Stores?.Count > 0, () =>
        {
            RuleFor(a => a.Stores)
               .CustomAsync(async (stores, context, token) =>
               {
                   if (stores != null)
                   {
                       foreach (var storeCode in stores)
                       {
                           if (!await unitOfWork.StoreRepository.IsEntityExistsAsync(storeCode))
                           {
                               context.AddFailure(string.Format(translate.GetValue("انبار با کد {0} وجود ندارد"), storeCode));
                           }
                       }
                   }

               });

        });

        When(a => a.SecondaryUnits?.Count > 0, () =>
        {
            RuleFor(a => a)
               .CustomAsync(async (command, context, token) =>
               {
                   if (command.TrackingStates != null && command.TrackingStates.Exists(x => x == ProductTrackingState.Serial))
                   {
                       context.AddFailure(translate.GetValue("کالا با وضعیت رهگیری سریال نمی تواند دارای واحد فرعی باشد"));
                   }
                   // GroupBy uses the items' own equality, so duplicates are judged by how the
                   // secondary-unit type compares its instances.
                   if (command.SecondaryUnits.GroupBy(x => x).Any(x => x.Count() > 1))
                   {
                       context.AddFailure(translate.GetValue("واحد فرعی تکراری است"));
                   }
                   if (command.SecondaryUnits.Exists(x => x.Code == command.UnitCode))
                   {
                       context.AddFailure(translate.GetValue("واحد فرعی کالا نمی تواند با واحد اصلی یکسان باشد"));
                   }
                   foreach (var item in command.SecondaryUnits)
                   {
                       // The loop does not stop at a failure, so several missing codes each add
                       // their own message.
                       if (!await unitOfWork.UnitRepository.CheckCodeExistsAsync(item.Code))
                       {
                           context.AddFailure(string.Format(translate.GetValue("واحد فرعی کالا با کد {0} وجود ندارد"), item.Code));
                       }
                       // Element 3 of GetBits holds the scale in bits 16–23, which BitConverter
                       // puts at byte 2 on a little-endian machine. For example, 1.25m has scale 2
                       // and passes, while 0.12345m has scale 5 and fails. Trailing zeros count
                       // too, so 1.00000m also fails.
                       var deci = decimal.GetBits(item.Ratio)[3];
                       var bytes = BitConverter.GetBytes(deci);
                       if (bytes[2] > 4)
                       {
                           context.AddFailure(translate.GetValue("تعداد رقم اعشار ضریب واحد فرعی حداکثر 4 می تواند باشد"));
                       }
                   }
               });

        });





        // A serial-tracked product may not use the weight barcode type.
        When(c => c.TrackingStates != null && c.TrackingStates.Exists(x => x == ProductTrackingState.Serial), () =>
        {
            RuleFor(p => p.BarcodeType)
                .NotEqual(BarcodeType.Weight)
                .WithMessage(translate.GetValue("بارکد کالا با وضعیت رهگیری سریال نمی تواند از نوع وزنی باشد"));
        });

        RuleFor(c => c.PicThumb).Custom((picThumb, context) =>
        {
            // The policy is read from configuration each time the rule runs. If the section or
            // AllowFileSize is missing, no size limit applies.
            var uploadFilePolicy = configuration.GetSection("UploadFilePolicy").Get<UploadFilePolicyModel>();
            if (uploadFilePolicy?.AllowFileSize != null)
            {
                if (picThumb?.Length > uploadFilePolicy.AllowFileSize)
                {
                    // The limit is stored in bytes and shown after dividing by 1024 twice. For
                    // example, 5242880 is reported as 5.
                    context.AddFailure(string.Format(translate.GetValue("سایز فایل تصویر از سایز مجاز بیشتر است. سایز مجاز {0} مگابایت است"),
                                                     uploadFilePolicy.AllowFileSize / 1024 / 1024));
                }
            }
        });
        // At most one secondary unit may be marked default. A null list skips the check.
        RuleFor(c => c).Custom((command, context) =>
        {
            if (command.SecondaryUnits != null)
            {
                if (command.SecondaryUnits.Where(x => x.IsDefault).Count() > 1)
                {
                    context.AddFailure(translate.GetValue("فقط یک واحد کالا میتواند پیشفرض باشد"));
                }
            }
        });
    }
}
