/*
 * Request to duplicate one formula, identified by Serial, returning the new formula's serial.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Production.Formula.Commands;

public class CopyFormulaCommand : IRequest<BaseCommandResponse<long>>
{
    public long Serial { get; set; }
}
