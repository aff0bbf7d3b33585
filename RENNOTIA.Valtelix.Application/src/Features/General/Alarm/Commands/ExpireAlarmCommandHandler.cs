/*
 * Expires the alarm whose Code the request carries, using the current unit of work's alarm
 * repository, then returns a success response.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.Alarm.Commands;

/// <summary>
/// Expires one alarm and reports success.
/// </summary>
internal sealed class ExpireAlarmCommandHandler : IRequestHandler<ExpireAlarmCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    
    public ExpireAlarmCommandHandler(IUnitOfWorkContext unitOfWorkContext) 
    {
        _unitOfWorkContext = unitOfWorkContext;
    }
    	
    public async Task<BaseCommandResponse<bool>> Handle(ExpireAlarmCommand request, 
        CancellationToken cancellationToken)
    {
        // There is no try/catch here, so an exception from ExpireAsync leaves Handle instead of
        // becoming an Error response as in the token queries.
        await _unitOfWorkContext.GetUnitOfWork().AlarmRepository.ExpireAsync(request.Code);
        // Data is true whenever ExpireAsync returns without throwing.
        return new BaseCommandResponse<bool> {Data = true};
    }
}
