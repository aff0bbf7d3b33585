/*
 * Request for one formula supply line, identified by its own DetailCode rather than the formula
 * serial.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.Production.Formula;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Production.Formula.Queries;

public class GetFormulaSupplyQuery : IRequest<BaseCommandResponse<FormulaSupplyDto>>
{
    public long DetailCode { get; set; }
}
