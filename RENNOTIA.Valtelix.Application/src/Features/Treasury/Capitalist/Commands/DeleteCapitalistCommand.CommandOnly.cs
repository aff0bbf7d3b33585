/*
 * Request to delete the capitalist identified by its numeric code.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Capitalist.Commands;

public class DeleteCapitalistCommand : IRequest<BaseCommandResponse<bool>>
{
    public long Code { get; set; }
}
