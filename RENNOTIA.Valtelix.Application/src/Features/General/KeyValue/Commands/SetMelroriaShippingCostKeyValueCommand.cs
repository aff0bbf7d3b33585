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
