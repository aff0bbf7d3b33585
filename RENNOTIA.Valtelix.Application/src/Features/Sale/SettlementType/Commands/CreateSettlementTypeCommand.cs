/*
 * Create request for a settlement type with an optional Code supplied by the caller; the response
 * carries a long code.
 */
using MediatR;

using RENNOTIA.Valtelix.Application.DTOs.Sale.SettlementType;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Sale.SettlementType.Commands;
public class CreateSettlementTypeCommand : SettlementTypeCommandDto, IRequest<BaseCommandResponse<long>>
{
    /// <summary>
    /// Null is passed through to the entity constructor unchanged.
    /// </summary>
    public long? Code { get; set; }
}
