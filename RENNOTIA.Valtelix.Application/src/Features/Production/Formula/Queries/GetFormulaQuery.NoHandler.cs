/*
 * Request for one formula header by its serial.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.Production.Formula;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Production.Formula.Queries;

public class GetFormulaQuery : IRequest<BaseCommandResponse<FormulaDto>>
{
    public long Serial { get; set; }
}
