using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.General.KeyValue.Commands;
#region SetMelroriaServiceCostKeyValueCommand
/// <summary>
/// کلاس SetMelroriaServiceCostKeyValueCommand
/// </summary>
public class SetMelroriaServiceCostKeyValueCommand : IRequest<BaseCommandResponse<bool>>
{
    /// <summary>
    /// Stored only when above zero; zero or a negative code is written as an empty string.
    /// </summary>
    public long? ProductCode { get; set; }
    /// <summary>
    /// Zero is kept and written as "0"; only a negative amount is written as empty.
    /// decimal.ToString uses the current culture, so 12.5 is written as "12,5" under cultures that
    /// use a comma.
    /// </summary>
    public decimal? Amount { get; set; }
    public bool IsPercent { get; set; }
    public string SaleModelCodes { get; set; }

}
#endregion

#region SetMelroriaServiceCostKeyValueCommandHandler
/// <summary>
/// کلاس SetMelroriaServiceCostKeyValueCommandHandler
/// </summary>
internal sealed class SetMelroriaServiceCostKeyValueCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    : IRequestHandler<SetMelroriaServiceCostKeyValueCommand, BaseCommandResponse<bool>>
{
    /// <summary>
    /// ایجاد یک سیستم کلید و مقدار جدید
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    public async Task<BaseCommandResponse<bool>> Handle(SetMelroriaServiceCostKeyValueCommand request, CancellationToken cancellationToken)
    {
        // گرفتن اطلاعات مخزن داده‌ها
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        // ایجاد و اضافه کردن یک سیستم کلید و مقدار جدید به مخزن داده‌ها
        await unitOfWork.KeyValueRepository.SetKeyValueAsync("MelroriaServiceCostProductCode",
            request.ProductCode.ToLong() > 0
                ? request.ProductCode.ToString()
                : "");
        await unitOfWork.KeyValueRepository.SetKeyValueAsync("MelroriaServiceCostAmount",
            request.Amount.ToDecimal() >= 0
                ? request.Amount.ToString()
                : "");
        await unitOfWork.KeyValueRepository.SetKeyValueAsync("MelroriaServiceCostIsPercent",
            request.IsPercent.ToInt().ToString());
        // SaleModelCodes is written as given, with no format or null handling here, so its list
        // format is whatever the caller sends.
        await unitOfWork.KeyValueRepository.SetKeyValueAsync("MelroriaServiceCostSaleModelCodes", request.SaleModelCodes);

        // Data is always true; failures surface only as exceptions.
        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = translate.GetValue("تنظیمات حق سرویس انجام شد")
        };
    }
}
#endregion
