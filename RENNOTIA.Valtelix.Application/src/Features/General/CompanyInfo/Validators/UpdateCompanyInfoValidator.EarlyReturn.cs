/*
 * Limits the company summary to 300 characters and checks the logo and stamp uploads against the
 * configured UploadFilePolicy size, reading the configuration again on each validation.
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
            var filePolicy = configuration.GetSection("UploadFilePolicy").Get<UploadFilePolicyModel>();

            var maxFileSize = filePolicy?.AllowFileSize;
            // With no policy section or no AllowFileSize, both file size checks are skipped.
            if (maxFileSize == null) return;

            // A null file makes the lifted comparison false, so it passes; logo and stamp are
            // checked independently and both failures can be reported.
            if (command.PicThumb?.Length > maxFileSize)
            {
                // The limit is shown in megabytes by dividing by 1024 twice, e.g. 5242880 becomes
                // 5.
                context.AddFailure(
                    string.Format(translate.GetValue("سایز فایل تصویر لوگو از سایز مجاز بیشتر است. سایز مجاز {0} مگابایت است"), maxFileSize / 1024 / 1024));
            }

            if (command.Stamp?.Length > maxFileSize)
            {
                context.AddFailure(
                    string.Format(translate.GetValue("سایز فایل تصویر مهر از سایز مجاز بیشتر است. سایز مجاز {0} مگابایت است"), maxFileSize / 1024 / 1024));
            }
        });
    }
}
