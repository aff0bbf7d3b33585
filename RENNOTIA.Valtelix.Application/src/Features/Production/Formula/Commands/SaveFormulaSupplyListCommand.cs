/*
 * Request to save a list of supply lines for the formula Serial; CopyFormulaCommandHandler sends
 * it with the new formula's serial.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.Production.Formula;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Production.Formula.Commands;

public class SaveFormulaSupplyListCommand : IRequest<BaseCommandResponse<bool>>
{
    public IEnumerable<FormulaSupplyParamDto> List { get; set; }
    
    public long Serial { get; set; }
}
