/*
 * Deletes several club groups in one request. The handler gets a unit of work from the context,
 * passes the whole ClubGroupIds list to the repository's DeleteByIdentitiesAsync, and wraps the
 * returned bool in a success response.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.CustomerClub.Groups.Group.Commands;

public class DeleteByIdsClubGroupCommand : IRequest<BaseCommandResponse<bool>>
{
    public List<int> ClubGroupIds { get; set; }
}

internal sealed class DeleteByIdsClubGroupCommandHandler : IRequestHandler<DeleteByIdsClubGroupCommand, BaseCommandResponse<bool>>
{
    private IUnitOfWorkContext _unitOfWorkContext;
    public DeleteByIdsClubGroupCommandHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }
    public async Task<BaseCommandResponse<bool>> Handle(DeleteByIdsClubGroupCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        // Success is used whatever bool the repository returns, so callers must read that bool,
        // not the response kind, to learn whether anything was deleted.
        return BaseCommandResponse<bool>.Success(
                   await unitOfWork.ClubGroupRepository.DeleteByIdentitiesAsync(request.ClubGroupIds),
                   "اطلاعات با موفقیت حذف شد",
                   string.Empty
                       );
    }
}
