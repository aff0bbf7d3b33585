/*
 * Saves SMS settings from a command shaped like SmsKeyValueDto into four key-value entries,
 * awaited one after another, then returns a translated success message. The provider decides the
 * fourth entry: the "Pars" service stores the signature there, and any other service stores the
 * telephone number. The validator declared next to the handler resolves a unit of work but adds no
 * rules.
 */
using FluentValidation;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.KeyValue;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.KeyValue.Commands;
#region SetSmsKeyValueCommand
/// <summary>
/// کلاس SetSmsKeyValueCommand
/// </summary>
public class SetSmsKeyValueCommand : SmsKeyValueDto, IRequest<BaseCommandResponse<bool>>
{
}
#endregion

#region SetSmsKeyValueCommandHandler
/// <summary>
/// کلاس SetSmsKeyValueCommandHandler
/// </summary>
internal sealed class SetSmsKeyValueCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    : IRequestHandler<SetSmsKeyValueCommand, BaseCommandResponse<bool>>
{
    /// <summary>
    /// ایجاد یک سیستم کلید و مقدار جدید
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    public async Task<BaseCommandResponse<bool>> Handle(SetSmsKeyValueCommand request, CancellationToken cancellationToken)
    {
        // گرفتن اطلاعات مخزن داده‌ها
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        // ایجاد و اضافه کردن یک سیستم کلید و مقدار جدید به مخزن داده‌ها
        await unitOfWork.KeyValueRepository.SetKeyValueAsync("Sms_Service", request.Service);
        // Each value goes straight from the request to SetKeyValueAsync, so a null field is passed
        // on as null.
        await unitOfWork.KeyValueRepository.SetKeyValueAsync("Sms_UserName", request.Username);
        await unitOfWork.KeyValueRepository.SetKeyValueAsync("Sms_Password", request.Password);
        // The comparison is exact and case-sensitive, so "pars" or "PARS" takes the Tel branch.
        // For example, Service "Pars" with Signature "ABC" stores "ABC" under Sms_Tel, and Tel is
        // ignored.
        await unitOfWork.KeyValueRepository.SetKeyValueAsync("Sms_Tel", request.Service == "Pars" ? request.Signature : request.Tel);

        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = translate.GetValue("تنظیمات پیامک با موفقیت ثبت شد")
        };
    }
}
#endregion

#region SetSmsKeyValueCommandValidator
public sealed class SetSmsKeyValueCommandValidator : AbstractValidator<SetSmsKeyValueCommand>
{
    public SetSmsKeyValueCommandValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, ITokenHelper tokenHelper)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();
    }
}
#endregion
