/*
 * Applies the same size limit to the signature image, reading UploadFilePolicy.AllowFileSize from
 * configuration each time the rule runs.
 */
using FluentValidation;
using Microsoft.Extensions.Configuration;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Features.General.Profile.Commands;
using RENNOTIA.Shared.Common.Models;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.General.Profile.Validators;

public class UpdateProfileSignValidator : AbstractValidator<UpdateProfileSignCommand>
{
    public UpdateProfileSignValidator(IConfiguration configuration, ITranslate translate)
    {
        RuleFor(c => c.Sign).Custom((sign, context) =>
        {
            var uploadFilePolicy = configuration.GetSection("UploadFilePolicy").Get<UploadFilePolicyModel>();
            
            // A null Sign or a missing policy makes this comparison false, so nothing is reported.
            // For the message, the limit is divided by 1024 twice, so 5242880 bytes is shown as 5.
            if (sign?.Length > uploadFilePolicy?.AllowFileSize)
            {
                context.AddFailure(string.Format(translate.GetValue("سایز فایل از سایز مجاز بیشتر است. سایز مجاز {0} مگابایت است"), (uploadFilePolicy?.AllowFileSize / 1024) / 1024));
            }
        });
    }
}
