/*
 * Updates one club group setting. The DTO is mapped with Mapster to the ClubGroupSetting entity
 * and passed to the repository's update, and the boolean result is returned inside a success
 * response.
 */
using Mapster;
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Group;
using RENNOTIA.Valtelix.Application.Responses;
using System.Threading;
using System.Threading.Tasks;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Domain.Entities.CustomerClub.Groups;

namespace RENNOTIA.Valtelix.Application.Features.CustomerClub.Groups.GroupSetting.Commands
{
    public class UpdateClubGroupSettingCommand : IRequest<BaseCommandResponse<bool>>
    {
      public ClubGroupSettingDto Model { get; set; }
    }
    internal sealed class UpdateClubGroupSettingCommandHandler : IRequestHandler<UpdateClubGroupSettingCommand, BaseCommandResponse<bool>>
    {
        #region Constructor(s)
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        public UpdateClubGroupSettingCommandHandler(
            IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }
        #endregion Constructor(s)
        public async Task<BaseCommandResponse<bool>> Handle(UpdateClubGroupSettingCommand request, CancellationToken cancellationToken)
        {
            // The whole mapped entity goes to the update, so fields left unset in the DTO reach
            // the repository with their default values.
            var result = await _unitOfWorkContext.GetUnitOfWork().ClubGroupSettingRepository.UpdateAsync(request.Model.Adapt<ClubGroupSetting>());
            // A false result still arrives wrapped by Success, so callers must read Data to know
            // whether the update took effect.
            return BaseCommandResponse<bool>.Success(result, "عملیات با موفقیت انجام شد");
        }
    }
}
