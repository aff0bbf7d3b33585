/*
 * Counts orders that are not confirmed for the logged-in user's current fiscal year and returns
 * the number in a BaseCommandResponse. The query has no parameters, so the year always comes from
 * the login token.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Queries;

public class GetNotConfirmedOrderingCountQuery : IRequest<BaseCommandResponse<int>>
{

}

internal sealed class GetNotConfirmedOrderingCountQueryHandler(IUnitOfWorkContext unitOfWorkContext, ITokenHelper tokenHelper)
    : IRequestHandler<GetNotConfirmedOrderingCountQuery, BaseCommandResponse<int>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;
    private readonly ITokenHelper _tokenHelper = tokenHelper;

    public async Task<BaseCommandResponse<int>> Handle(GetNotConfirmedOrderingCountQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        // The year is read from the token's login info and converted to short to match the
        // repository parameter.
        short currentYear = _tokenHelper.LoginInfo.CurrentYear.ToShort();

        int result = await unitOfWork.OrderingRepository.GetNotConfirmedCountAsync(currentYear);

        var response = new BaseCommandResponse<int>()
        {
            Data = result
        };

        return response;
    }
}
