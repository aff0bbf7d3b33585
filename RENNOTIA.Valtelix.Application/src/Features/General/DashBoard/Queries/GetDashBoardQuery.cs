/*
 * Parameterless MediatR request whose response carries a DashBoardDto.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.General.DashBoard;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.DashBoard.Queries
{
    public class GetDashBoardQuery : IRequest<BaseCommandResponse<DashBoardDto>>
    {
    }


}
