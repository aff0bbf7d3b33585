/*
 * Delete request that names a settlement type by its long Code and is answered with a bool.
 */
using MediatR;

using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Sale.SettlementType.Commands;
public class DeleteSettlementTypeCommand : IRequest<BaseCommandResponse<bool>>
{
    public long Code { get; set; }
}
