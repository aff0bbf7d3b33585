/*
 * Sends a new company name to the remote licence service for the lock serial of the current login,
 * and reports true once the call completes.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IServices;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Common.Lock.Commands;

public class UpdateLockCompanyNameCommand : IRequest<BaseCommandResponse<bool>>
{
    public string CompanyName { get; set; }
}

internal sealed class UpdateLockCompanyNameCommandHandler(ITalrozaService talrozaService, ITokenHelper tokenHelper) : IRequestHandler<UpdateLockCompanyNameCommand, BaseCommandResponse<bool>>
{
    private ITalrozaService talrozaService = talrozaService;
    private ITokenHelper tokenHelper = tokenHelper;

    public async Task<BaseCommandResponse<bool>> Handle(UpdateLockCompanyNameCommand request, CancellationToken cancellationToken)
    {
        // LoginInfo is read without a null check here, so a logged-in session is required; the
        // serial never comes from the request.
        await talrozaService.UpdateLicenseInfoAsync(request.CompanyName, tokenHelper.LoginInfo.LockSerial);
        return new BaseCommandResponse<bool>()
        {
            Data = true
        };
    }
}
