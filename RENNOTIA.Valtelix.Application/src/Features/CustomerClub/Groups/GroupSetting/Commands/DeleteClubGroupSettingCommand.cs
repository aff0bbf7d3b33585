/*
 * Deletes one club group setting by its short identity. The handler passes the id to the club
 * group setting repository's identity-based delete and wraps the boolean it returns in a success
 * response.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Group;
using RENNOTIA.Valtelix.Application.Responses;
using System.Threading;
using System.Threading.Tasks;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Domain.Entities.CustomerClub.Groups;

namespace RENNOTIA.Valtelix.Application.Features.CustomerClub.Groups.GroupSetting.Commands
{
    /// <summary>
    /// Delete club group setting by key
    /// </summary>
    public class DeleteClubGroupSettingCommand : IRequest<BaseCommandResponse<bool>>
    {
      /// <summary>
      /// This is a short, the same type the create command returns as Data, so a value from a
      /// create can be passed here directly.
      /// </summary>
      public short ClubGroupSettingId { get; set; }
    }
    internal sealed class DeleteClubGroupSettingCommandHandler : IRequestHandler<DeleteClubGroupSettingCommand, BaseCommandResponse<bool>>
    {
        #region Constructor(s)
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        public DeleteClubGroupSettingCommandHandler(
            IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }
        #endregion Constructor(s)
        public async Task<BaseCommandResponse<bool>> Handle(DeleteClubGroupSettingCommand request, CancellationToken cancellationToken)
        {
         
            // The success wrapper is used even when the delete reports false, for example when no
            // setting has that id. Callers must read Data to learn whether a row was removed.
            var result = await _unitOfWorkContext.GetUnitOfWork().ClubGroupSettingRepository.DeleteByIdentityAsync(request.ClubGroupSettingId);
            return BaseCommandResponse<bool>.Success(result, "عملیات با موفقیت انجام شد");
        }
    }
}
