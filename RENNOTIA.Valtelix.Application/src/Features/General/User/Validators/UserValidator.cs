/*
 * Holds the field rules for UserParamDto: name and correspondent code are required, and the
 * summary is capped at 50 characters. One custom rule checks the picture size against
 * configuration and the format of any mobile number and email. UpdateUserValidator pulls these
 * rules in with Include.
 */
using FluentValidation;
using Microsoft.Extensions.Configuration;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.DTOs.General.User;
using RENNOTIA.Shared.Common.Models;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.General.User.Validators;

public class  UserValidator: AbstractValidator<UserParamDto>
{
    public  UserValidator(IConfiguration configuration, ITranslate translate)
    {
        RuleFor(c => c.Name).NotEmpty().WithMessage(translate.GetValue("نام کاربری وارد نشده است"));
        RuleFor(c => c.CorrespondentCode ).NotEmpty().WithMessage(translate.GetValue("کد طرف حساب وارد نشده است"));
        RuleFor(c => c.Summary).MaximumLength(50).WithMessage(translate.GetValue("تعداد کاراکترهای وارد شده برای توضیخات کاربر بیشتر از حد مجاز است"));
        RuleFor(c => c).Custom((command, context) =>
        {
            // Same size cap as the picture validators: no configured AllowFileSize means no check,
            // and a null PicThumb passes.
            var uploadFilePolicyModel = configuration.GetSection("UploadFilePolicy").Get<UploadFilePolicyModel>();
            var allowFileSize = uploadFilePolicyModel?.AllowFileSize;
            if (allowFileSize != null)
            {
                long? fileSize = command.PicThumb?.Length;
                if (fileSize > allowFileSize)
                    context.AddFailure(
                        string.Format(translate.GetValue("سایز فایل تصویر از سایز مجاز بیشتر است. سایز مجاز {0} مگابایت است"),
                            (allowFileSize / 1024) / 1024)); 
            }
            // Mobile number and email are optional. Each format check runs only on a non-empty
            // value, so empty input adds no failure.
            if(command.MobileNo.IsNotEmpty())
                if (command.MobileNo.IsValidMobile().Not())
                    context.AddFailure(translate.GetValue("شماره همراه معتبر نمی باشد"));
            if(command.Email.IsNotEmpty())
                if (command.Email.IsValidEmail().Not())
                    context.AddFailure(translate.GetValue("پست الکترونیکی معتبر نمی باشد"));
        });
    }
}
