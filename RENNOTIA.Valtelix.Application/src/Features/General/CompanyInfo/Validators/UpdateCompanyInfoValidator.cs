/*
 * Validates an edit to the company details: the summary may hold at most 300 characters, and the
 * picture and the stamp may not exceed the upload size limit taken from configuration.
 */
using FluentValidation;
using Microsoft.Extensions.Configuration;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Features.General.CompanyInfo.Commands;
using RENNOTIA.Shared.Common.Models;

namespace RENNOTIA.Valtelix.Application.Features.General.CompanyInfo.Validators;

public class UpdateCompanyInfoValidator : AbstractValidator<UpdateCompanyInfoCommand>
{
    public UpdateCompanyInfoValidator(IConfiguration configuration, ITranslate translate)
    {
        RuleFor(c => c.Summary).MaximumLength(300)
            .WithMessage(translate.GetValue("مقدار وارد شده برای توضیحات مالک نرم افزار بیش از حد مجاز است"));

        RuleFor(c => c).Custom((command, context) =>
        {
            // The UploadFilePolicy section is read on every validation. If the section is missing
            // or has no AllowFileSize, both size checks are skipped.
            var policyServer = configuration.GetSection("UploadFilePolicy").Get<UploadFilePolicyModel>();
            var maxAllowedSize = policyServer?.AllowFileSize;
            
            if (maxAllowedSize.HasValue)
            {
                // A null image makes the lifted comparison false, so no failure is added. The two
                // checks are separate, so both failures can be reported together.
                if (command.PicThumb?.Length > maxAllowedSize)
                {
                    // The limit is shown in megabytes: an AllowFileSize of 5242880 appears as 5.
                    context.AddFailure(string.Format(translate.GetValue("سایز فایل تصویر لوگو از سایز مجاز بیشتر است. سایز مجاز {0} مگابایت است"), maxAllowedSize / 1024 / 1024));
                }
            }
            
            if (maxAllowedSize.HasValue)
            {
                if (command.Stamp?.Length > maxAllowedSize)
                {
                    context.AddFailure(string.Format(translate.GetValue("سایز فایل تصویر مهر از سایز مجاز بیشتر است. سایز مجاز {0} مگابایت است"), maxAllowedSize / 1024 / 1024));
                }
            }
        });
    }
}
