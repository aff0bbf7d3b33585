/*
 * Request to remove one direct cost, CostCode, from the formula identified by Serial.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Production.Formula.Commands;

public class DeleteFormulaCostCommand : IRequest<BaseCommandResponse<bool>>
{
    public long Serial { get; set; }
    public long CostCode { get; set; }
}
