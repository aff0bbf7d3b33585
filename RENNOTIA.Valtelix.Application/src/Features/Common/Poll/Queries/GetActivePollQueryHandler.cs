/*
 * Finds the poll currently active for the logged-in user: the lock serial and user code come from
 * the token helper's login info and, together with the current date from GetPersianDate, go to the
 * extended repository.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.Common.Poll.Queries;

internal sealed class GetActivePollQueryHandler : IRequestHandler<GetActivePollQuery, BaseCommandResponse<CodeNameModel>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITokenHelper _tokenHelper;

    public GetActivePollQueryHandler(IUnitOfWorkContext unitOfWorkContext, ITokenHelper tokenHelper)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _tokenHelper = tokenHelper;
    }

    public async Task<BaseCommandResponse<CodeNameModel>> Handle(GetActivePollQuery request,
                                                                   CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // CodeStringDotNet is applied twice, so the repository receives the doubly encoded serial.
        string lockSerial = _tokenHelper.LoginInfo.LockSerial.CodeStringDotNet().CodeStringDotNet();
        // -1 is given to ToInt as the fallback value for the user code.
        int userCode = _tokenHelper.LoginInfo.UserCode.ToInt(-1);

        CodeNameModel item = await unitOfWork.ExtendedRepository.GetActivePollAsync(lockSerial, userCode, DateTime.Now.GetPersianDate());

        return new() { Data = item };
    }
}
