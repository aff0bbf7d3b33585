/*
 * Deletes web session rows matching a session id and a database name, working on a unit of work
 * created for that same database name, then commits.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Extended.Token.Command;

public class
    DeleteBySessionAndDbNameCommandHandler : IRequestHandler<DeleteBySessionAndDbNameCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public DeleteBySessionAndDbNameCommandHandler(IUnitOfWorkContext unitOfWorkContext) 
        => _unitOfWorkContext = unitOfWorkContext;


    public async Task<BaseCommandResponse<bool>> Handle(DeleteBySessionAndDbNameCommand request, CancellationToken cancellationToken)
    {
        // The same DBName both builds the unit of work here and is passed to the delete call
        // below.
        var unitOfWork = _unitOfWorkContext.Create(request.DBName, true);
        await unitOfWork.WebSessionRepository.DeleteBySessionAndDbNameAsync(request.SessionId!, request.DBName!
            ,request.DeleteAllUser);
        unitOfWork.SaveChanges();

        return new BaseCommandResponse<bool>()
        {
            Data = true,
        };
    }
}
