/*
 * Request to delete one formula, with its costs and details, by serial.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Production.Formula.Commands;

public class DeleteFormulaCommand : IRequest<BaseCommandResponse<bool>>
{
    public long Serial { get; set; }
}
