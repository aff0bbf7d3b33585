/*
 * Deletes one web session by id through the unit of work from the context and commits with
 * SaveChanges, reporting true when no exception escapes.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Extended.Token.Command;

public class DeleteTokenCommandHandler : IRequestHandler<DeleteTokenCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    public DeleteTokenCommandHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<bool>> Handle(DeleteTokenCommand request, CancellationToken cancellationToken)
    {

        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        // The null-forgiving SessionId is forwarded unchecked; SaveChanges runs only after this
        // awaited delete.
        await unitOfWork.WebSessionRepository.DeleteAsync(request.SessionId!);
        unitOfWork.SaveChanges();

        return new BaseCommandResponse<bool>()
        {
            Data = true,
        };
    }
}
