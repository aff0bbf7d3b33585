/*
 * Request for creating a capitalist, carrying the shared capitalist fields plus an optional code
 * that is passed straight to the entity.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Capitalist;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Capitalist.Commands;

public class CreateCapitalistCommand : CapitalistParamDto, IRequest<BaseCommandResponse<long>>
{
    public long? Code { get; set; }
}
