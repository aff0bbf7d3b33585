/*
 * Tells whether a module's technical code appears among the lock's detail rows, reusing
 * GetLockDetailsQuery through the mediator.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Responses;


namespace RENNOTIA.Valtelix.Application.Features.Common.Lock.Queries;

public class HasModuleInLockQuery : IRequest<BaseCommandResponse<bool>>
{
    public int ModuleTechnicalCode { get; set; }
    public string LockSerial { get; set; }
}
internal sealed class HasModuleInLockQueryHandler(IMediator mediator, ITokenHelper tokenHelper) : IRequestHandler<HasModuleInLockQuery, BaseCommandResponse<bool>>
{
    private IMediator mediator = mediator;
    private ITokenHelper tokenHelper = tokenHelper;

    public async Task<BaseCommandResponse<bool>> Handle(HasModuleInLockQuery request, CancellationToken cancellationToken)
    {
        // The logged-in session's serial takes precedence; the request's serial is used only when
        // there is no LoginInfo or its serial is null.
        var lockSerial = tokenHelper.LoginInfo?.LockSerial ?? request.LockSerial;

        // UseCacheOnly is false, so the details are always read from the source, which also
        // refreshes the cache.
        var details = await mediator.Send(new GetLockDetailsQuery { LockSerial = lockSerial,UseCacheOnly = false }, cancellationToken);
        return new BaseCommandResponse<bool>()
        {
            Data = details.Data.Any(x => x.TechnicalCode == request.ModuleTechnicalCode)
        };
    }
}
