/*
 * Request to create a formula header from FormulaParamDto fields, plus an optional Serial and a
 * registration date.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.Production.Formula;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Production.Formula.Commands;

public class CreateFormulaCommand : FormulaParamDto, IRequest<BaseCommandResponse<long>>
{
    public long? Serial { get; set; }

    public DateTime RegDate { get; set; }
}
