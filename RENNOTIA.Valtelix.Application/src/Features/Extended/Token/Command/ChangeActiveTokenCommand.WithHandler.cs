/*
 * Sets a web session active or inactive by session id, then commits through SaveChanges on the
 * same unit of work.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Extended.Token.Command;

public class ChangeActiveTokenCommand : IRequest<BaseCommandResponse<bool>>
{
    public string? SessionId { get; set; }
    /// <summary>
    /// Passed to the repository ahead of SessionId, matching the argument order of
    /// ChangeActiveAsync.
    /// </summary>
    public bool IsActive { get; set; }
}

public class ChangeActiveTokenCommandHandler(IUnitOfWorkContext unitOfWorkContext) : IRequestHandler<ChangeActiveTokenCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;

    public async Task<BaseCommandResponse<bool>> Handle(ChangeActiveTokenCommand request, CancellationToken cancellationToken)
    {
        IUnitOfWork unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        await unitOfWork.WebSessionRepository.ChangeActiveAsync(request.IsActive, request.SessionId);

        // Runs after the repository call so the change is saved; the handler then returns true
        // without inspecting any outcome of ChangeActiveAsync.
        unitOfWork.SaveChanges();
        return new()
        {
            Data = true
        };
    }
}
