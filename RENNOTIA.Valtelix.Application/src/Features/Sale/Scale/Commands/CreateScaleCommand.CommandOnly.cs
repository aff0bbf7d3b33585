/*
 * Create-scale request that carries the ScaleCommandDto fields and, through MediatR, yields the
 * new scale's long code.
 */
using MediatR;

using RENNOTIA.Valtelix.Application.DTOs.Sale.Scale;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Sale.Scale.Commands;
public class CreateScaleCommand : ScaleCommandDto, IRequest<BaseCommandResponse<long>>
{
}
