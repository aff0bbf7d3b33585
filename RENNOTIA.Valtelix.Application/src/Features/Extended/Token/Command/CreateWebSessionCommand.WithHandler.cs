/*
 * Creates a web-session record from a CreateWebSessionDto and returns the repository's insert
 * response unchanged. The handler copies the DTO's fields into a WebSession constructor, turning
 * the nullable user code and admin flag into plain values. InsertAsync produces the whole
 * BaseCommandResponse<int>, and no SaveChanges is called here.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.WebSession;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Extended;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace RENNOTIA.Valtelix.Application.Features.Extended.Token.Command;

public class CreateWebSessionCommand : IRequest<BaseCommandResponse<int>>
{
    public CreateWebSessionDto Model { get; set; }
}

internal sealed class CreateWebSessionCommandHandler : IRequestHandler<CreateWebSessionCommand, BaseCommandResponse<int>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public CreateWebSessionCommandHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<int>> Handle(CreateWebSessionCommand request, CancellationToken cancellationToken)
    {
        IUnitOfWork unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        BaseCommandResponse<int> result = await unitOfWork.WebSessionRepository.InsertAsync(
            new WebSession(
                request.Model.SessionId,
                request.Model.Token,
                request.Model.UserCode.GetValueOrDefault(),
                request.Model.UserName,
                request.Model.DbName,
                request.Model.CompanyName,
                request.Model.IsAdminUsr.GetValueOrDefault(),
                request.Model.ClinetIp,
                request.Model.DeviceName,
                request.Model.LsSerial)
            );

        // Returned as is, so any status and the int Data all come from InsertAsync.
        return result;
    }
}
