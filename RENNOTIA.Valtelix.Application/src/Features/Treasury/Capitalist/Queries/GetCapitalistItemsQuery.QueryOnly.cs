/*
 * Request for capitalist code-name pairs for a selection list, with the search text and selected
 * code taken from ComboItemParamDto.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Capitalist.Queries;

public class GetCapitalistItemsQuery : ComboItemParamDto,
    IRequest<BaseCommandResponse<ResultSet<CodeNameModel>>>
{
}
