/*
 * Carries a list of club group DTOs to be modified together, as a request answered with a bool
 * response and checked by ModifyClubGroupValidator.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Group;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.CustomerClub.Groups.Group.Commands;

public class ModifyClubGroupListCommand : IRequest<BaseCommandResponse<bool>>
{
    public List<ClubGroupDto> GroupData { get; set; }
}
