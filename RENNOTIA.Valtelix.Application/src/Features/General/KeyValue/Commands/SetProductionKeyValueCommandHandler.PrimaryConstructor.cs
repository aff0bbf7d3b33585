/*
 * Handles SetProductionKeyValueCommand by writing production settings to the key-value store, one
 * awaited SetKeyValueAsync call per setting, in sequence. It then returns a translated success
 * response. Each of the six nullable document-type codes is stored in its string form, or as an
 * empty string when absent. The ProductionOrderNoBase flag is stored as "1" or as an empty string.
 * If a call throws, the keys after it are not written by this handler.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.General.KeyValue.Commands;

/// <summary>
/// کلاس SetProductionKeyValueCommandHandler
/// </summary>
internal sealed class SetProductionKeyValueCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    : IRequestHandler<SetProductionKeyValueCommand, BaseCommandResponse<bool>>
{
    /// <summary>
    /// ایجاد یک سیستم کلید و مقدار جدید
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    public async Task<BaseCommandResponse<bool>> Handle(SetProductionKeyValueCommand request, CancellationToken cancellationToken)
    {
        // گرفتن اطلاعات مخزن داده‌ها
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        // ایجاد و اضافه کردن یک سیستم کلید و مقدار جدید به مخزن داده‌ها
        await unitOfWork.KeyValueRepository.SetKeyValueAsync("CodeSanadMoadelPishZaieat", !request.ForecastWasteDocumentTypeCode.HasValue
            ? ""
            : request.ForecastWasteDocumentTypeCode.ToString());
        // Follows the same pattern as the key above. For example, a code of 12 is written as "12",
        // and null is written as "".
        await unitOfWork.KeyValueRepository.SetKeyValueAsync("CodeSanadMoadelPishMasraf", !request.ForecastSupplyDocumentTypeCode.HasValue
            ? ""
            : request.ForecastSupplyDocumentTypeCode.ToString());
        // An empty string, not null, marks an unset code, so the key is still written.
        await unitOfWork.KeyValueRepository.SetKeyValueAsync("CodeSanadMoadelPishTolid", !request.ForecastProductionDocumentTypeCode.HasValue
            ? ""
            : request.ForecastProductionDocumentTypeCode.ToString());
        await unitOfWork.KeyValueRepository.SetKeyValueAsync("CodeSanadMoadelZaieat", !request.OrderWasteDocumentTypeCode.HasValue
            ? ""
            : request.OrderWasteDocumentTypeCode.ToString());
        await unitOfWork.KeyValueRepository.SetKeyValueAsync("CodeSanadMoadelMasraf", !request.OrderSupplyDocumentTypeCode.HasValue
            ? ""
            : request.OrderSupplyDocumentTypeCode.ToString());
        await unitOfWork.KeyValueRepository.SetKeyValueAsync("CodeSanadMoadelTolid", !request.OrderProductionDocumentTypeCode.HasValue
            ? ""
            : request.OrderProductionDocumentTypeCode.ToString());
        // False is written as an empty string rather than "0", which matches how absent codes are
        // stored above.
        await unitOfWork.KeyValueRepository.SetKeyValueAsync("ProductionOrderNoBase", request.ProductionOrderNoBase ? "1" : "");
        // Data is true on every path that reaches this return.
        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = translate.GetValue("تنظیمات سیستم تولید با موفقیت انجام شد")
        };
    }
}
