/*
 * Maps the incoming DTO onto a new WebSession entity and returns the web session repository's
 * InsertAsync response directly as the command result.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Extended;

namespace RENNOTIA.Valtelix.Application.Features.Extended.Token.Command;

internal sealed class CreateWebSessionCommandHandler : IRequestHandler<CreateWebSessionCommand, BaseCommandResponse<int>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public CreateWebSessionCommandHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }


    public async Task<BaseCommandResponse<int>> Handle(CreateWebSessionCommand request, CancellationToken cancellationToken)
    {
        var unit = _unitOfWorkContext.GetUnitOfWork();
        // UserCode and IsAdminUsr fall back to 0 and false when null; every other field uses the
        // null-forgiving operator, so nulls reach the constructor as they are.
        WebSession entity = new(request.Model.SessionId!, request.Model.Token!, request.Model.UserCode.GetValueOrDefault(), request.Model.UserName!, request.Model.DbName!, request.Model.CompanyName!, request.Model.IsAdminUsr.GetValueOrDefault(), request.Model.ClinetIp!, request.Model.DeviceName!, request.Model.LsSerial!);
        // No SaveChanges is called in this handler.
        return await unit.WebSessionRepository.InsertAsync(entity);
    }
}
