/*
 * Returns the decimal remained amount for one courier correspondent, scoped to the login's current
 * year. The handler passes the request's correspondent code and CurrentYear, converted with
 * ToShort(-1), to the courier repository and wraps the decimal in a BaseCommandResponse.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Courier.Queries;

public class GetCourierRemainedAmountQuery : IRequest<BaseCommandResponse<decimal>>
{
    public long CourierCorrespondentCode { get; set; }
}

internal sealed class GetCourierRemainedAmountQueryHandler : IRequestHandler<GetCourierRemainedAmountQuery, BaseCommandResponse<decimal>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITokenHelper _tokenHelper;

    public GetCourierRemainedAmountQueryHandler(IUnitOfWorkContext unitOfWorkContext, ITokenHelper tokenHelper)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _tokenHelper = tokenHelper;
    }

    public async Task<BaseCommandResponse<decimal>> Handle(GetCourierRemainedAmountQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        // The year comes from the token helper rather than the request, so two logins with
        // different current years can get different amounts for the same correspondent.
        var result = await unitOfWork.CourierRepository.GetRemainedAmountAsync(request.CourierCorrespondentCode, _tokenHelper.LoginInfo.CurrentYear.ToShort(-1));
        return new BaseCommandResponse<decimal>() { Data = result };
    }
}
