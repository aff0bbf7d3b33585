using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.General.KeyValue.Commands;
#region SetMelroriaShippingCostKeyValueCommand
/// <summary>
/// کلاس SetMelroriaShippingCostKeyValueCommand
/// </summary>
public class SetMelroriaShippingCostKeyValueCommand : IRequest<BaseCommandResponse<bool>>
{
    /// <summary>
    /// کد کالای هزینه حمل
    /// </summary>
    public long? ProductCode { get; set; }
    /// <summary>
    /// مبلغ پیشفرض هزینه حمل
    /// </summary>
    public decimal? DefaultAmount { get; set; }
    /// <summary>
    /// قابل ویرایش
    /// </summary>
    public bool IsEditable { get; set; }
}
#endregion

#region SetMelroriaShippingCostKeyValueCommandHandler
/// <summary>
/// کلاس SetMelroriaShippingCostKeyValueCommandHandler
/// </summary>
internal sealed class SetMelroriaShippingCostKeyValueCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    : IRequestHandler<SetMelroriaShippingCostKeyValueCommand, BaseCommandResponse<bool>>
{
    /// <summary>
    /// ایجاد یک سیستم کلید و مقدار جدید
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    public async Task<BaseCommandResponse<bool>> Handle(SetMelroriaShippingCostKeyValueCommand request, CancellationToken cancellationToken)
    {
        // گرفتن اطلاعات مخزن داده‌ها
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        // ایجاد و اضافه کردن یک سیستم کلید و مقدار جدید به مخزن داده‌ها
        await unitOfWork.KeyValueRepository.SetKeyValueAsync("MelroriaShippingCostProductCode",
            request.ProductCode.ToLong() > 0
                ? request.ProductCode.ToString()
                : "");
        // The same rules as the service cost apply. A product code that is not above zero becomes
        // empty. A zero amount is kept as "0" and a negative one becomes empty. The amount text
        // follows the current culture's decimal separator.
        await unitOfWork.KeyValueRepository.SetKeyValueAsync("MelroriaShippingCostAmount",
            request.DefaultAmount.ToDecimal() >= 0
                ? request.DefaultAmount.ToString()
                : "");
        // No sale-model key is written for shipping, unlike the service cost, so nothing here
        // limits this setting to particular sale models.
        await unitOfWork.KeyValueRepository.SetKeyValueAsync("MelroriaShippingCostIsEditable",
            request.IsEditable.ToInt().ToString());

        // Data is always true; failures surface only as exceptions.
        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = translate.GetValue("تنظیمات هزینه حمل انجام شد")
        };
    }
}
#endregion
