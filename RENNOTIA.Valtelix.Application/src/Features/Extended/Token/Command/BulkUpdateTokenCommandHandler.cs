/*
 * Sends the whole login-info list to the web session repository's bulk update through a unit of
 * work built with Create, and reports true once that call completes. No SaveChanges call follows
 * here, and an exception from UpdateBulk propagates to the caller.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Extended.Token.Command;

public class BulkUpdateTokenCommandHandler : IRequestHandler<BulkUpdateTokenCommand,BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public BulkUpdateTokenCommandHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<bool>> Handle(BulkUpdateTokenCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.Create("", false);

        await unitOfWork.WebSessionRepository.UpdateBulk(request.Model);

        return new BaseCommandResponse<bool>()
        {
            Data = true,
        };
    }
}
