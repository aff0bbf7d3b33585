/*
 * Deletes the web session with a given id by calling the repository's DeleteAsync on the current
 * unit of work and then SaveChanges.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Extended.Token.Command;

public class DeleteTokenCommand : IRequest<BaseCommandResponse<bool>>
{
    public string? SessionId { get; set; }
}

public class DeleteTokenCommandHandler(IUnitOfWorkContext unitOfWorkContext) : IRequestHandler<DeleteTokenCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;

    public async Task<BaseCommandResponse<bool>> Handle(DeleteTokenCommand request, CancellationToken cancellationToken)
    {
        IUnitOfWork unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // SessionId is nullable and goes to the repository unchecked; the handler reports true
        // whenever DeleteAsync and SaveChanges finish without throwing.
        await unitOfWork.WebSessionRepository.DeleteAsync(request.SessionId);

        unitOfWork.SaveChanges();
        return new()
        {
            Data = true
        };
    }
}
