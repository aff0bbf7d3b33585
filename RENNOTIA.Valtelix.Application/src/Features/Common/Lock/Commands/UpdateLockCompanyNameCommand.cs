/*
 * Sends a new company name to the Talroza service, together with the lock serial from the current
 * login, and reports success. The handler gets its service and token helper through its primary
 * constructor.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Contracts.IServices;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Common.Lock.Commands;

public class UpdateLockCompanyNameCommand :
    IRequest<BaseCommandResponse<bool>>
{
    public string CompanyName { get; set; } = null!;
}

internal sealed class UpdateLockCompanyNameCommandHandler(
    ITalrozaService talrozaService,
    ITokenHelper tokenHelper
) : IRequestHandler<UpdateLockCompanyNameCommand, BaseCommandResponse<bool>>
{
    readonly ITalrozaService _talrozaService = talrozaService;
    readonly ITokenHelper _tokenHelper = tokenHelper;

    public async Task<BaseCommandResponse<bool>> Handle(UpdateLockCompanyNameCommand request, CancellationToken cancellationToken)
    {
        // The serial comes from the current login info, not from the request, so the request
        // cannot name a different lock.
        await _talrozaService.UpdateLicenseInfoAsync(request.CompanyName, _tokenHelper.LoginInfo.LockSerial);

        // Data is true whenever the awaited call returns. Any exception from that call propagates
        // instead of producing a false result.
        return new BaseCommandResponse<bool>
        {
            Data = true
        };
    }
}
