/*
 * Applies the configured upload size cap from UploadFilePolicy to the Sign of
 * UpdateUserSignCommand, adding one failure when its length exceeds AllowFileSize.
 */
using FluentValidation;
using Microsoft.Extensions.Configuration;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Features.General.User.Commands;
using RENNOTIA.Shared.Common.Models;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.General.User.Validators;

public class  UpdateUserSignValidator: AbstractValidator<UpdateUserSignCommand>
{
    public  UpdateUserSignValidator(IConfiguration configuration, ITranslate translate)
    {
        RuleFor(c => c.Sign).Custom((picThumb, context) =>
        {
            var uploadFilePolicyModel = configuration.GetSection("UploadFilePolicy").Get<UploadFilePolicyModel>();
            var allowFileSize = uploadFilePolicyModel?.AllowFileSize;
            if (allowFileSize != null)
            {
                long? fileSize = picThumb?.Length;
                // A null Sign passes, because comparing a null size gives false. The limit is
                // shown in megabytes by dividing twice by 1024: an AllowFileSize of 5242880
                // reports 5.
                if (fileSize > allowFileSize)
                    context.AddFailure(
                        string.Format(translate.GetValue("سایز فایل از سایز مجاز بیشتر است. سایز مجاز {0} مگابایت است"),
                            (allowFileSize / 1024) / 1024)); 
            }
        });
    }
}
