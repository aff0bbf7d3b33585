/*
 * MediatR request naming a detail account group by its numeric Code, answered with a bool.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.DetailAccountGroup.Commands;

public class DeleteDetailAccountGroupCommand : IRequest<BaseCommandResponse<bool>>
{
    public long Code { get; set; }
}
