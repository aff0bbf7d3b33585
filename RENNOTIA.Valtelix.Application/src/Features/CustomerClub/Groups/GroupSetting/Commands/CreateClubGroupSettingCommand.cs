/*
 * Creates a club group setting. The command's DTO is mapped with Mapster to the ClubGroupSetting
 * entity and inserted through the club group setting repository. The short value the insert
 * returns comes back as Data in a success response.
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
    /// <summary>
    /// Create club group setting by Model
    /// </summary>
    public class CreateClubGroupSettingCommand : IRequest<BaseCommandResponse<short>>
    {
      /// <summary>
      /// Every field needed by the entity must be set here, because Mapster copies the DTO into the
      /// entity as is before the insert.
      /// </summary>
      public ClubGroupSettingDto Model { get; set; }
    }
    internal sealed class CreateClubGroupSettingCommandHandler : IRequestHandler<CreateClubGroupSettingCommand, BaseCommandResponse<short>>
    {
        #region Constructor(s)
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        public CreateClubGroupSettingCommandHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }

        #endregion Constructor(s)

        public async Task<BaseCommandResponse<short>> Handle(CreateClubGroupSettingCommand request, CancellationToken cancellationToken)
        {
            // The short returned by the insert becomes the response Data, typed to match the short
            // key the delete command takes.
            var result = await _unitOfWorkContext.GetUnitOfWork().ClubGroupSettingRepository.InsertAsync(request.Model.Adapt<ClubGroupSetting>());
            return BaseCommandResponse<short>.Success(result, "عملیات با موفقیت انجام شد");
        }
    }
}
