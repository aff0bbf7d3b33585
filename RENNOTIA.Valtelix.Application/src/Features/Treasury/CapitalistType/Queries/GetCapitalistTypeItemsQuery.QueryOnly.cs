/*
 * Request for capitalist-type code-name pairs, with the search text and selected code taken from
 * ComboParamModel.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.CapitalistType.Queries;

public sealed class GetCapitalistTypeItemsQuery : ComboParamModel,
    IRequest<BaseCommandResponse<ResultSet<CodeNameModel>>>
{
}
