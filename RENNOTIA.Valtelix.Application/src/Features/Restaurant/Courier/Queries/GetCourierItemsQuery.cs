/*
 * Returns courier items for selection lists. The handler reads the current year from the login
 * token, converts it to a short and passes it with the current time to the courier repository's
 * item lookup. It then wraps the result set in a command response.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Courier;
using RENNOTIA.Valtelix.Application.Enums;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Courier.Queries;

public class GetCourierItemsQuery : ComboItemParamDto, IRequest<BaseCommandResponse<ResultSet<CourierItemDto>>>
{
}
internal sealed class GetCourierItemsQueryHandler : IRequestHandler<GetCourierItemsQuery, BaseCommandResponse<ResultSet<CourierItemDto>>>
{
    private IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITokenHelper _tokenHelper;
    public GetCourierItemsQueryHandler(
        IUnitOfWorkContext unitOfWorkContext,
        ITokenHelper tokenHelper)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _tokenHelper = tokenHelper;
    }

    public async Task<BaseCommandResponse<ResultSet<CourierItemDto>>> Handle(GetCourierItemsQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        // ToShort is given -1 as its argument, and the year comes from the caller's login, not
        // from the request.
        short yearId = _tokenHelper.LoginInfo.CurrentYear.ToShort(-1);
        // DateTime.Now reads the server's local clock, so the same request can return different
        // items at different times. The request's own fields are not passed on.
        var result = await unitOfWork.CourierRepository.GetItemsAsync(yearId, DateTime.Now, null, null);
               
        return new BaseCommandResponse<ResultSet<CourierItemDto>> { Data = result };
    }
}
