/*
 * Request for a single settlement type by its long Code, answered with one SettlementTypeDto.
 */
using MediatR;

using RENNOTIA.Valtelix.Application.DTOs.Sale.SettlementType;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Sale.SettlementType.Queries;
public class GetSettlementTypeQuery : IRequest<BaseCommandResponse<SettlementTypeDto>>
{
    public long Code { get; set; }
}
