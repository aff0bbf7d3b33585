/*
 * Saves tax-payer settings from a command shaped like TaxPayersKeyValueDto into ten key-value
 * entries, awaited one after another, then returns a translated success message. Most fields are
 * written exactly as they arrive. Two are normalized first: NumberingMethod is written as null
 * unless ToInt gives a value above zero, and SendOnlyControled is written as "1", or as null when
 * Not() returns true. Because the writes run in sequence, a failure partway leaves the later keys
 * unwritten by this call.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.KeyValue;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.General.KeyValue.Commands;
#region SetTaxPayersKeyValueCommand
/// <summary>
/// کلاس SetTaxPayersKeyValueCommand
/// </summary>
public class SetTaxPayersKeyValueCommand : TaxPayersKeyValueDto, IRequest<BaseCommandResponse<bool>>
{
}
#endregion
#region SetTaxPayersSettingCommandHandler
/// <summary>
/// کلاس SetTaxPayersSettingCommandHandler
/// </summary>
internal sealed class SetTaxPayersSettingCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    : IRequestHandler<SetTaxPayersKeyValueCommand, BaseCommandResponse<bool>>
{
    /// <summary>
    /// ایجاد یک سیستم کلید و مقدار جدید
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    public async Task<BaseCommandResponse<bool>> Handle(SetTaxPayersKeyValueCommand request, CancellationToken cancellationToken)
    {
        // گرفتن اطلاعات مخزن داده‌ها
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        // ایجاد و اضافه کردن یک سیستم کلید و مقدار جدید به مخزن داده‌ها
        await unitOfWork.KeyValueRepository.SetKeyValueAsync("TaxCodeing", request.NumberingMethod.ToInt() <= 0 ? null : request.NumberingMethod);
        // ToDate and FromDate are passed through unchanged, with no check here that one comes
        // before the other.
        await unitOfWork.KeyValueRepository.SetKeyValueAsync("TaxToDate", request.ToDate);
        await unitOfWork.KeyValueRepository.SetKeyValueAsync("TaxFromDate", request.FromDate);
        // Token, MemoryId, PrivateKey, User, Api and Type are each written under their own key
        // exactly as received, including null.
        await unitOfWork.KeyValueRepository.SetKeyValueAsync("TaxToken", request.Token);
        await unitOfWork.KeyValueRepository.SetKeyValueAsync("TaxMemoryId", request.MemoryId);
        await unitOfWork.KeyValueRepository.SetKeyValueAsync("TaxPrivateKey", request.PrivateKey);
        await unitOfWork.KeyValueRepository.SetKeyValueAsync("TaxUser", request.User);
        await unitOfWork.KeyValueRepository.SetKeyValueAsync("TaxApi", request.Api);
        await unitOfWork.KeyValueRepository.SetKeyValueAsync("TaxType", request.Type);
        // Only "1" or null is ever written for this key, never "0", so an unset flag and a cleared
        // flag look the same.
        await unitOfWork.KeyValueRepository.SetKeyValueAsync("TaxSendOnlyControled", request.SendOnlyControled.Not() ? null : "1");
        // Data is true on every path that reaches this return.
        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = translate.GetValue("تنظیمات سامانه مودیان با موفقیت ثبت شد")
        };
    }
}
#endregion
