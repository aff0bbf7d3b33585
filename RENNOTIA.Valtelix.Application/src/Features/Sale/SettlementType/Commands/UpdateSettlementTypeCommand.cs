/*
 * Update request for a settlement type. Unlike the create request, Code is a non-nullable long.
 */
using MediatR;

using RENNOTIA.Valtelix.Application.DTOs.Sale.SettlementType;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Sale.SettlementType.Commands;
public class UpdateSettlementTypeCommand : SettlementTypeCommandDto, IRequest<BaseCommandResponse<bool>>
{

    public long Code { get; set; }

}
