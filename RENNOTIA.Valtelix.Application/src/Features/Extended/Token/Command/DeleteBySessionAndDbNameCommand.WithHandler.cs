/*
 * Opens a unit of work for the requested database name and asks the repository to delete by
 * session id and database name, passing the DeleteAllUser flag through. It then saves and reports
 * true.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace RENNOTIA.Valtelix.Application.Features.Extended.Token.Command;

public class DeleteBySessionAndDbNameCommand : IRequest<BaseCommandResponse<bool>>
{
    public string? SessionId { get; set; }
    public string? DBName { get; set; }
    public bool DeleteAllUser { get; set; }
}

public class DeleteBySessionAndDbNameCommandHandler(IUnitOfWorkContext unitOfWorkContext) : IRequestHandler<DeleteBySessionAndDbNameCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;

    public async Task<BaseCommandResponse<bool>> Handle(DeleteBySessionAndDbNameCommand request, CancellationToken cancellationToken)
    {
        // DBName is used twice: it is given to Create to build the unit of work, and again to the
        // delete call. The handler does not use GetUnitOfWork.
        IUnitOfWork unitOfWork = _unitOfWorkContext.Create(request.DBName, true);

        await unitOfWork.WebSessionRepository.DeleteBySessionAndDbNameAsync(request.SessionId, request.DBName, request.DeleteAllUser);

        unitOfWork.SaveChanges();
        return new()
        {
            Data = true
        };
    }
}
