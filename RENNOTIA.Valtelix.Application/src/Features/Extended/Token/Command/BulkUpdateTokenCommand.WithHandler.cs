/*
 * Updates many login-session records in one call by passing the command's list of TGn_LoginInfo to
 * the web-session repository's UpdateBulk.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Extended.Token.Command;

public class BulkUpdateTokenCommand : IRequest<BaseCommandResponse<bool>>
{
    public List<TGn_LoginInfo> Model { get; set; }
}

public class BulkUpdateTokenCommandHandler : IRequestHandler<BulkUpdateTokenCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public BulkUpdateTokenCommandHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<bool>> Handle(BulkUpdateTokenCommand request, CancellationToken cancellationToken)
    {
        // The unit of work is built with Create instead of taken from GetUnitOfWork, and the
        // handler calls no SaveChanges afterward; Data is true whenever UpdateBulk completes
        // without throwing.
        IUnitOfWork unitOfWork = _unitOfWorkContext.Create("", false);

        await unitOfWork.WebSessionRepository.UpdateBulk(request.Model);

        return new()
        {
            Data = true
        };
    }
}
