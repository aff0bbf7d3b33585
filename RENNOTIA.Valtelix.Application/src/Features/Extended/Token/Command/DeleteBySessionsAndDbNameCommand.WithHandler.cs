/*
 * Takes a list of session ids plus a database name and the DeleteAllUser flag, then builds a unit
 * of work with Create for that name. It calls the repository once for the whole list, then saves.
 * This mirrors the single-session delete command.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace RENNOTIA.Valtelix.Application.Features.Extended.Token.Command;

public class DeleteBySessionsAndDbNameCommand : IRequest<BaseCommandResponse<bool>>
{
    /// <summary>
    /// Starts as an empty list, so the property is non-null unless a caller assigns null; the
    /// entries themselves may be null.
    /// </summary>
    public List<string?> SessionId { get; set; } = new List<string?>();
    public string? DBName { get; set; }
    public bool DeleteAllUser { get; set; }
}

public class DeleteBySessionsAndDbNameCommandHandler(IUnitOfWorkContext unitOfWorkContext) : IRequestHandler<DeleteBySessionsAndDbNameCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;

    public async Task<BaseCommandResponse<bool>> Handle(DeleteBySessionsAndDbNameCommand request, CancellationToken cancellationToken)
    {
        IUnitOfWork unitOfWork = _unitOfWorkContext.Create(request.DBName, true);

        await unitOfWork.WebSessionRepository.DeleteBySessionsAndDbNameAsync(request.SessionId, request.DBName, request.DeleteAllUser);

        unitOfWork.SaveChanges();
        return new()
        {
            Data = true
        };
    }
}
