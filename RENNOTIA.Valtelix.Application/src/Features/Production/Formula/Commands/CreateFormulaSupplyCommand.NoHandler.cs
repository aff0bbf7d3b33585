/*
 * Request to add one supply line, Detail, to the formula with the given Serial.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.Production.Formula;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Production.Formula.Commands;

public class CreateFormulaSupplyCommand : IRequest<BaseCommandResponse<long>>
{
    public long Serial { get; set; }
    
    public FormulaSupplyParamDto Detail { get; set; }
}
