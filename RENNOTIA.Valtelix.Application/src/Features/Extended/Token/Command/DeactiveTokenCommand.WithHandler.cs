/*
 * Deactivates the web session with the given id through the repository, then saves the unit of
 * work and reports true.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Extended.Token.Command;

public class DeactiveTokenCommand : IRequest<BaseCommandResponse<bool>>
{
    /// <summary>
    /// Nullable; the handler forwards it to DeactiveWebSessionAsync without checking it.
    /// </summary>
    public string? SessionId { get; set; }
}

public class DeactiveTokenCommandHandler(IUnitOfWorkContext unitOfWorkContext) : IRequestHandler<DeactiveTokenCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;

    public async Task<BaseCommandResponse<bool>> Handle(DeactiveTokenCommand request, CancellationToken cancellationToken)
    {
        IUnitOfWork unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        await unitOfWork.WebSessionRepository.DeactiveWebSessionAsync(request.SessionId);

        // Called after the repository step; the result is true whenever both calls return without
        // throwing.
        unitOfWork.SaveChanges();
        return new()
        {
            Data = true
        };
    }
}
