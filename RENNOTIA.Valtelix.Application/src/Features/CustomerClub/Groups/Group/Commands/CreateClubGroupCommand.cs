/*
 * Handles a MediatR request that creates a club group. The handler takes a unit of work from the
 * injected context, maps the request's Model to a ClubGroup entity with Mapster, inserts it
 * through the group repository, and returns the int that the insert yields inside a success
 * response.
 */
using Mapster;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Group;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.CustomerClub.Groups;

namespace RENNOTIA.Valtelix.Application.Features.CustomerClub.Groups.Group.Commands;

public class CreateClubGroupCommand : ClubGroupDto, IRequest<BaseCommandResponse<int>>
{
    public ClubGroupDto Model { get; set; }
}

internal sealed class CreateClubGroupCommandHandler : IRequestHandler<CreateClubGroupCommand, BaseCommandResponse<int>>
{
    private IUnitOfWorkContext _unitOfWorkContext;
    public CreateClubGroupCommandHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }
    public async Task<BaseCommandResponse<int>> Handle(CreateClubGroupCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        // Every completed insert returns Success with a fixed success message; an exception from
        // InsertAsync propagates instead of becoming a failure response.
        return BaseCommandResponse<int>.Success(
                       await unitOfWork.ClubGroupRepository.InsertAsync(request.Model.Adapt<ClubGroup>()),
                       "عملیات با موفقیت انجام شد",
                       string.Empty
                   );
    }
}
