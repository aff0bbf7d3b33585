/*
 * Returns a courier's remaining amount as a decimal. The handler combines the request's courier
 * correspondent code with the current year from the login token and asks the courier repository
 * for the amount. That amount becomes the response data.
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
    private IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITokenHelper _tokenHelper;
    public GetCourierRemainedAmountQueryHandler(
        IUnitOfWorkContext unitOfWorkContext,
        ITokenHelper tokenHelper)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _tokenHelper = tokenHelper;
    }

    public async Task<BaseCommandResponse<decimal>> Handle(GetCourierRemainedAmountQuery request, CancellationToken cancellationToken)
    {
        // The year is scoped by the caller's login through ToShort(-1), so two users working in
        // different years can get different amounts for the same courier.
        decimal result = await _unitOfWorkContext.GetUnitOfWork().CourierRepository.GetRemainedAmountAsync(request.CourierCorrespondentCode, _tokenHelper.LoginInfo.CurrentYear.ToShort(-1));

        return new BaseCommandResponse<decimal> { Data = result };
    }
}
