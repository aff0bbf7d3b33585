/*
 * Counts the orderings not yet confirmed within the fiscal year taken from the logged-in user's
 * token, and returns that count in a standard response.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Ordering;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Queries;

public class GetNotConfirmedOrderingCountQuery : IRequest<BaseCommandResponse<int>>
{
}

internal sealed class GetNotConfirmedOrderingCountQueryHandler : IRequestHandler<GetNotConfirmedOrderingCountQuery, BaseCommandResponse<int>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITokenHelper _tokenHelper;

    public GetNotConfirmedOrderingCountQueryHandler(IUnitOfWorkContext unitOfWorkContext, ITokenHelper tokenHelper)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _tokenHelper = tokenHelper;
    }

    public async Task<BaseCommandResponse<int>> Handle(GetNotConfirmedOrderingCountQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        // The year comes from the login, not the request, which has no fields, so each user gets
        // the count for their own current year.
        short currentYear = _tokenHelper.LoginInfo.CurrentYear.ToShort(-1);
        var count = await unitOfWork.OrderingRepository.GetNotConfirmedCountAsync(currentYear);
        return new BaseCommandResponse<int>() { Data = count };
    }
}
