/*
 * Validates a correspondent parameter DTO with FluentValidation. Field rules check the name,
 * group, summary, address and the shape of both mobile numbers. An async whole-object rule fetches
 * the correspondent settings through the mediator, then applies the required-field and duplicate
 * checks those settings switch on, querying the repository for existing records. A group-existence
 * lookup runs only for a positive group code, and the thumbnail size is checked against the upload
 * policy in configuration.
 */
using FluentValidation;
using MediatR;
using Microsoft.Extensions.Configuration;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.Correspondent;
using RENNOTIA.Valtelix.Application.Features.General.KeyValue.Queries;
using RENNOTIA.Shared.Common.Models;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.General.Correspondent.Validators;

public class CorrespondentValidator : AbstractValidator<CorrespondentParamDto>
{
    public CorrespondentValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate,
         IConfiguration configuration, IMediator mediator)
    {
        RuleFor(c => c.FirstName).NotEmpty().WithMessage(translate.GetValue("لطفا نام شخص را درست وارد کنید"));
        RuleFor(c => c.GroupCode).NotEmpty().WithMessage(translate.GetValue("گروه شخص را درست وارد کنید"));
        RuleFor(c => c.Summary).MaximumLength(500)
            .WithMessage(translate.GetValue("تعداد کاراکترهای وارد شده برای توضیحات بیشتر از حد مجاز است"));
        // The pattern rejects any value holding a pipe or a single quote and accepts an empty
        // string. FluentValidation's regex check passes null values.
        RuleFor(c => c.Address).Matches("^[^|']*$").WithMessage(translate.GetValue("استفاده از کاراکنر | یا ' مجاز نمی باشد"));
        RuleFor(c => c.Summary).Matches("^[^|']*$").WithMessage(translate.GetValue("استفاده از کاراکنر | یا ' مجاز نمی باشد"));

        // Null or empty passes, since requiredness is decided by the settings-driven rule below. A
        // 10-character value passes only when it starts with 9 (for example 9123456789), and any
        // 11-character value passes. A value such as 0912345678 fails: it has 10 characters and
        // does not start with 9.
        RuleFor(c => c.MobileNo).Must(mobile =>
        {
            if (!string.IsNullOrEmpty(mobile))
            {
                return (mobile.StartsWith("9") && mobile.Length == 10) || mobile.Length == 11;
            }

            return true;
        }).WithMessage(translate.GetValue("تعداد ارقام شماره موبایل 11 رقم باید باشد"));

        // Same shape rule as the first mobile number.
        RuleFor(c => c.MobileNo2).Must(mobile =>
        {
            if (!string.IsNullOrEmpty(mobile))
            {
                return (mobile.StartsWith("9") && mobile.Length == 10) || mobile.Length == 11;
            }

            return true;
        }).WithMessage(translate.GetValue("تعداد ارقام شماره موبایل 11 رقم باید باشد"));
        // The unit of work is taken once, when the validator is built, and is captured by both
        // async rules below. They query through that same instance.
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();
        // Runs on every validation and sends a fresh settings query each time, so each call
        // reflects the current settings. Failures accumulate, so one request can report several
        // problems.
        RuleFor(c => c).CustomAsync(async (command, context, token) =>
        {
            var result = await mediator.Send(new GetCorrespondentKeyValueQuery());
            var correspondentSetting = result.Data;
            if (correspondentSetting.IsMobileNoRequired && command.MobileNo.IsEmpty())
            {
                context.AddFailure(translate.GetValue("موبایل اول وارد نشده"));
            }
            // The national code is treated as required only when the command also sets
            // RequireDuplicateValidation.
            if (correspondentSetting.IsNationalIdRequired && command.NationalCode.IsEmpty() && command.RequireDuplicateValidation)
            {
                context.AddFailure(translate.GetValue("کد ملی/ شناسه ملی وارد نشده"));
            }

            if (!correspondentSetting.IsAllowDuplicatedMobileNo)
            {
                if (command.MobileNo.IsNotEmpty() || command.MobileNo2.IsNotEmpty())
                {
                    // Both mobile numbers and the record's own Code go to the repository. A
                    // positive result is the code of a matching correspondent, and its name is
                    // then fetched to build a "code/name" message.
                    var duplicatedCode = await unitOfWork.CorrespondentRepository.GetDuplicatedCodeByMobileNoAsync(command.MobileNo, command.MobileNo2, command.Code);
                    if (duplicatedCode > 0)
                    {
                        var name = await unitOfWork.CorrespondentRepository.GetName(duplicatedCode);
                        context.AddFailure(string.Format(translate.GetValue("شماره موبایل اول یا دوم برای شخص {0}/{1} تعریف شده"), duplicatedCode, name));
                    }
                }
            }

            if (!correspondentSetting.IsAllowDuplicatedTel)
            {
                if (command.Tel.IsNotEmpty() || command.Tel2.IsNotEmpty() || command.Tel3.IsNotEmpty())
                {
                    // Works like the mobile check, with all three phone numbers passed in one
                    // lookup.
                    var duplicatedCode = await unitOfWork.CorrespondentRepository.GetDuplicatedCodeByTelAsync(command.Tel, command.Tel2, command.Tel3, command.Code);
                    if (duplicatedCode > 0)
                    {
                        var name = await unitOfWork.CorrespondentRepository.GetName(duplicatedCode);
                        context.AddFailure(string.Format(translate.GetValue("شماره تلفن ثابت اول یا دوم یا سوم برای شخص {0}/{1} تعریف شده"), duplicatedCode, name));
                    }
                }
            }

            // Like the required check above, this duplicate check is skipped unless
            // RequireDuplicateValidation is set.
            if (!correspondentSetting.IsAllowDuplicatedNationalId && command.NationalCode.IsNotEmpty() && command.RequireDuplicateValidation)
            {
                var duplicatedCode = await unitOfWork.CorrespondentRepository.GetDuplicatedCodeByNationalCodeAsync(command.NationalCode, command.Code);
                if (duplicatedCode > 0)
                {
                    var name = await unitOfWork.CorrespondentRepository.GetName(duplicatedCode);
                    context.AddFailure(string.Format(translate.GetValue("کد ملی برای شخص {0}/{1} تعریف شده"), duplicatedCode, name));
                }
            }

        });

        // Zero is already reported by the NotEmpty rule on GroupCode, so the lookup runs only for
        // positive codes. Negative codes skip it.
        When(a => a.GroupCode > 0, () =>
        {
            RuleFor(command => command)
           .CustomAsync(async (command, context, token) =>
           {
               var group = await unitOfWork.CorrespondentGroupRepository.GetAsync(command.GroupCode);
               // No group, or a code of 0 on the returned group, means no group was found.
               if ((group?.Code ?? 0) == 0)
               {
                   context.AddFailure(translate.EnteredCustomerCodeNotExistInCustomerGroupList);
               }
           });
        });


        // The policy section is read on every validation. If the policy or AllowFileSize is
        // missing, no size check happens. A null PicThumb gives a null size, the comparison is
        // false, and the rule passes. The limit is shown in megabytes, so 5242880 bytes displays
        // as 5.
        RuleFor(c => c.PicThumb).Custom((picThumb, context) =>
        {
            var filePolicyModel = configuration.GetSection("UploadFilePolicy").Get<UploadFilePolicyModel>();
            if (filePolicyModel?.AllowFileSize != null)
            {
                var filesize = picThumb?.Length;
                var allowfilesize = filePolicyModel.AllowFileSize;
                if (filesize > allowfilesize)
                {
                    context.AddFailure(string.Format(translate.GetValue("سایز فایل تصویر از سایز مجاز بیشتر است. سایز مجاز {0} مگابایت است"), allowfilesize / 1024 / 1024));
                }
            }
        });
    }
}
