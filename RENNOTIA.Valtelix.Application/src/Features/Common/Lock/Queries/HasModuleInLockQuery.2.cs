/*
 * Checks whether a lock includes a module with a given technical code. The detail rows are
 * obtained by sending GetLockDetailsQuery through the mediator, so cloud and local handling,
 * caching and the uninstalled-lock exception all follow that handler.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Common.Lock;
using RENNOTIA.Valtelix.Application.Features.Common.Lock.Commands;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Common.Lock.Queries;

public class HasModuleInLockQuery : IRequest<BaseCommandResponse<bool>>
{
   public int ModuleTechnicalCode { get; set; }
   public string LockSerial { get; set; }
}
internal sealed class HasModuleInLockQueryHandler : IRequestHandler<HasModuleInLockQuery, BaseCommandResponse<bool>>
{
    private IMediator _mediator;
    private ITokenHelper _tokenHelper;
    public HasModuleInLockQueryHandler(IMediator mediator, ITokenHelper tokenHelper)
    {
        _mediator = mediator;
        _tokenHelper = tokenHelper;
    }
    public async Task<BaseCommandResponse<bool>> Handle(HasModuleInLockQuery request, CancellationToken cancellationToken)
    {
        // The token's serial takes precedence. request.LockSerial is used only when there is no
        // login info or its serial is null.
        string lockSerial = _tokenHelper.LoginInfo?.LockSerial ??request.LockSerial;

        // UseCacheOnly=false forces a fresh fetch, which also rewrites that serial's cached
        // details.
        var login = await _mediator.Send(new GetLockDetailsQuery
        {
            LockSerial = lockSerial,
            UseCacheOnly=false,
        }, cancellationToken);

        // A single row with a matching TechnicalCode makes the result true; an empty list gives
        // false.
        bool hasModule =login.Data.Any(x => x.TechnicalCode == request.ModuleTechnicalCode);
        return new BaseCommandResponse<bool>
        {            
            Data = hasModule,
        };
    }
}
