/*
 * Paged list request for scales: filter, sort and page fields come from FilterModel, and it yields
 * a ResultSet of ScaleDto.
 */
using MediatR;

using RENNOTIA.Valtelix.Application.DTOs.Sale.Scale;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Sale.Scale.Queries;
public sealed class GetScaleListQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<ScaleDto>>>
{
}
