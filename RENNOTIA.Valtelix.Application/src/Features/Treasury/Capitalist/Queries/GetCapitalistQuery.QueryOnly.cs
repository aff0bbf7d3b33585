/*
 * Request for one capitalist's full details, identified by code.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Capitalist;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Capitalist.Queries;

public class GetCapitalistQuery : IRequest<BaseCommandResponse<CapitalistDto>>
{
    /// <summary>
    /// The key passed to CapitalistRepository.GetAsync.
    /// </summary>
    public long Code { get; set; }
}
