/*
 * MediatR request naming the personnel record to delete by its Code.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.Personnel.Commands;

public class DeletePersonnelCommand : IRequest<BaseCommandResponse<bool>>
{
    public long Code { get; set; }
}
