/*
 * MediatR request naming a detail account by code; its response wraps a boolean result.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.DetailAccount.Commands;

public class DeleteDetailAccountCommand: IRequest<BaseCommandResponse<bool>>
{
    public long Code { get; set; }
}
