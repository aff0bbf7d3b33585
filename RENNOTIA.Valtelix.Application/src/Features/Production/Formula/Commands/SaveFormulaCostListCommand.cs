/*
 * Request to replace all direct costs of the formula Serial with the entries in List.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.Production.Formula;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Production.Formula.Commands;

public class SaveFormulaCostListCommand : IRequest<BaseCommandResponse<bool>>
{
    public IEnumerable<FormulaCostParamDto> List { get; set; }

    public long Serial { get; set; }
}
