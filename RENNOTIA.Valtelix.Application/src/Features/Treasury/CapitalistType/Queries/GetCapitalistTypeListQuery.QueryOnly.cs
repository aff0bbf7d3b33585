/*
 * Request for a paged, filtered and sorted list of capitalist types, with Filter, Sort and PageNo
 * supplied by FilterModel.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.CapitalistType.Queries;

public sealed class GetCapitalistTypeListQuery : FilterModel,IRequest<BaseCommandResponse<ResultSet<CodeNameModel>>>
{
}
