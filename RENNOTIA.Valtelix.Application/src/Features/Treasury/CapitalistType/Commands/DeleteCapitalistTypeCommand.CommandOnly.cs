/*
 * Request to delete the capitalist type identified by its numeric code.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.CapitalistType.Commands;

public class DeleteCapitalistTypeCommand : IRequest<BaseCommandResponse<bool>>
{
    public long Code { get; set; }
}
