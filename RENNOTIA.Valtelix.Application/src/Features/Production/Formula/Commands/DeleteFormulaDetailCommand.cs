/*
 * Request to remove one detail line, DetailCode, from the formula identified by Serial.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Production.Formula.Commands;

public class DeleteFormulaDetailCommand : IRequest<BaseCommandResponse<bool>>
{
    public long DetailCode { get; set; }
    public long Serial { get; set; }

}
