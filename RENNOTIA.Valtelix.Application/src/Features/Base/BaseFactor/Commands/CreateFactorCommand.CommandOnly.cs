/*
 * Extends the factor parameter DTO into a MediatR request answered with a long, adding rounding,
 * certainty, ordering channel, sale model and an optional loosely typed robot model.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.Base.Factor;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Base.BaseFactor.Commands;

public class CreateFactorCommand : FactorParamDto, IRequest<BaseCommandResponse<long>>
{
    public decimal RoundValue { get; set; }
    /// <summary>
    /// New factors count as certained unless the caller sets false.
    /// </summary>
    public bool IsCertained { get; set; } = true;
    public short? OrderingChannelCode { get; set; }
    public short? SaleModelCode { get; set; }
    public Dictionary<string, object>? RobotModel { get; set; }
}
