/*
 * Request for one scale by its long Code, answered with a single ScaleDto.
 */
using MediatR;

using RENNOTIA.Valtelix.Application.DTOs.Sale.Scale;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Sale.Scale.Queries;
public sealed class GetScaleQuery : IRequest<BaseCommandResponse<ScaleDto>>
{
    public long Code { get; set; }
}
