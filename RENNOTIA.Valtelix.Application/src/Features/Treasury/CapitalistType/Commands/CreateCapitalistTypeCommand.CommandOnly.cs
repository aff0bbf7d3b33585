/*
 * Request to create a capitalist type from the name carried by CapitalistTypeParamDto.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.CapitalistType;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.CapitalistType.Commands;

public class CreateCapitalistTypeCommand : CapitalistTypeParamDto, IRequest<BaseCommandResponse<long>>
{
}
