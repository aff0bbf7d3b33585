/*
 * Deletes a single club group by its identity. The handler takes a unit of work from the injected
 * context, calls the group repository's DeleteByIdentityAsync with ClubGroupId, and wraps the bool
 * it returns in a success response with a fixed message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.CustomerClub.Groups.Group.Commands
{
    public class DeleteClubGroupCommand : IRequest<BaseCommandResponse<bool>>
    {
        public int ClubGroupId { get; set; }
    }

    internal sealed class DeleteClubGroupCommandHandler : IRequestHandler<DeleteClubGroupCommand, BaseCommandResponse<bool>>
    {
        private IUnitOfWorkContext _unitOfWorkContext;
        public DeleteClubGroupCommandHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }
        public async Task<BaseCommandResponse<bool>> Handle(DeleteClubGroupCommand request, CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
            // A false result from the repository still comes back through Success, so the carried
            // bool is the only outcome signal.
            return BaseCommandResponse<bool>.Success(
                           await unitOfWork.ClubGroupRepository.DeleteByIdentityAsync(request.ClubGroupId),
                           "عملیات با موفقیت انجام شد",
                           string.Empty
                       );
        }
    }
}
