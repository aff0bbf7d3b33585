/*
 * Deactivates one web session by id through the repository and commits with SaveChanges, returning
 * true when neither call throws.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Extended.Token.Command;


public class DeactiveTokenCommandHandler : IRequestHandler<DeactiveTokenCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public DeactiveTokenCommandHandler(IUnitOfWorkContext unitOfWorkContext) 
        => _unitOfWorkContext = unitOfWorkContext;


    public async Task<BaseCommandResponse<bool>> Handle(DeactiveTokenCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        // A null SessionId is not caught here; the null-forgiving operator only silences the
        // compiler warning.
        await unitOfWork.WebSessionRepository.DeactiveWebSessionAsync(sessionId: request.SessionId!);
        // The commit follows the awaited update on the same unit of work.
        unitOfWork.SaveChanges();

        return new BaseCommandResponse<bool>()
        {
            Data = true,
        };
    }
}
