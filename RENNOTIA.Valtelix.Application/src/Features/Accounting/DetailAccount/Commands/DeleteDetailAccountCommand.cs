/*
 * MediatR request naming, by Code, the detail account to delete; the response carries a bool.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.DetailAccount.Commands;
public class DeleteDetailAccountCommand : IRequest<BaseCommandResponse<bool>>
{
    public long Code { get; set; }
}
