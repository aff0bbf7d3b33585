/*
 * Updates one club group. The command carries a group DTO, which the handler maps to the ClubGroup
 * entity with Mapster and passes to the club group repository's update. The repository's boolean
 * comes back wrapped in a success response.
 */
using Mapster;
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Group;
using RENNOTIA.Valtelix.Application.Responses;
using System.Threading;
using System.Threading.Tasks;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Domain.Entities.CustomerClub.Groups;

namespace RENNOTIA.Valtelix.Application.Features.CustomerClub.Groups.Group.Commands
{
    public class UpdateClubGroupCommand : IRequest<BaseCommandResponse<bool>>
    {
      public ClubGroupDto Model { get; set; }
    }
    internal sealed class UpdateClubGroupCommandHandler : IRequestHandler<UpdateClubGroupCommand, BaseCommandResponse<bool>>
    {
        #region Constructor(s)
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        public UpdateClubGroupCommandHandler(
            IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }
        #endregion Constructor(s)
        public async Task<BaseCommandResponse<bool>> Handle(UpdateClubGroupCommand request, CancellationToken cancellationToken)
        {
            var result = await _unitOfWorkContext.GetUnitOfWork().ClubGroupRepository.UpdateAsync(request.Model.Adapt<ClubGroup>());
            // The Success wrapper is used whether the boolean is true or false, so a failed update
            // shows only in Data; the list-modify handler reads Data to tell the two apart.
            return BaseCommandResponse<bool>.Success(result, "عملیات با موفقیت انجام شد");
        }
    }
}
