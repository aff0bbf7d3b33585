/*
 * Caps the size of the thumbnail picture on UpdateUserPicThumbCommand at the AllowFileSize of the
 * UploadFilePolicy configuration section, adding one failure when the picture is longer.
 */
using FluentValidation;
using Microsoft.Extensions.Configuration;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Features.General.User.Commands;
using RENNOTIA.Shared.Common.Models;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.General.User.Validators;

public class  UpdateUserPicThumbValidator: AbstractValidator<UpdateUserPicThumbCommand>
{
    public  UpdateUserPicThumbValidator(IConfiguration configuration, ITranslate translate)
    {
        RuleFor(c => c.PicThumb).Custom((picThumb, context) =>
        {
            // The policy is read each time the rule runs, not when the validator is built. A
            // missing section or a null AllowFileSize leaves the size unchecked.
            var uploadFilePolicyModel = configuration.GetSection("UploadFilePolicy").Get<UploadFilePolicyModel>();
            var allowFileSize = uploadFilePolicyModel?.AllowFileSize;
            if (allowFileSize != null)
            {
                // A null picture gives a null size, and the lifted comparison null > limit is
                // false, so a missing picture passes.
                long? fileSize = picThumb?.Length;
                if (fileSize > allowFileSize)
                    context.AddFailure(
                        string.Format(translate.GetValue("سایز فایل تصویر از سایز مجاز بیشتر است. سایز مجاز {0} مگابایت است"),
                            (allowFileSize / 1024) / 1024)); 
            }
        });
    }
}
