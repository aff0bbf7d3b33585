/*
 * MediatR request naming the workshop to delete by its Code; DeleteWorkshopValidator defines its
 * checks.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.Workshop.Commands
{
    public class DeleteWorkshopCommand : IRequest<BaseCommandResponse<bool>>
    {
        public long Code { get; set; }
    }
}
