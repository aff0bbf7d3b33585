/*
 * Sets one web session's active flag through the repository, then commits with SaveChanges on the
 * same unit of work.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Extended.Token.Command;

public class ChangeActiveTokenCommandHandler : IRequestHandler<ChangeActiveTokenCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public ChangeActiveTokenCommandHandler(IUnitOfWorkContext unitOfWorkContext) 
        => _unitOfWorkContext = unitOfWorkContext;

    public async Task<BaseCommandResponse<bool>> Handle(ChangeActiveTokenCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // SessionId is nullable on the command, but the null-forgiving operator passes it on
        // unchecked.
        await unitOfWork.WebSessionRepository.ChangeActiveAsync(request.IsActive, request.SessionId!);
        // SaveChanges runs only after the awaited change call; Data is true whenever no exception
        // is thrown.
        unitOfWork.SaveChanges();

        return new BaseCommandResponse<bool>()
        {
            Data = true,
        };
    }
}
