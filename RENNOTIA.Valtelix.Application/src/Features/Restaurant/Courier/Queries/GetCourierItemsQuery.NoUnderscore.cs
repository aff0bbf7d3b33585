/*
 * Fetches courier items for the logged-in user's current year. The handler reads CurrentYear from
 * the token helper, converts it with ToShort(-1) and asks the courier repository for items as of
 * the current local time, returning the ResultSet in a BaseCommandResponse.
 */
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Courier;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;
namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Courier.Queries;

public class GetCourierItemsQuery : DTOs.ComboItemParamDto, IRequest<BaseCommandResponse<ResultSet<CourierItemDto>>>;

internal sealed class GetCourierItemsQueryHandler : IRequestHandler<GetCourierItemsQuery, BaseCommandResponse<ResultSet<CourierItemDto>>>
{
    private readonly IUnitOfWorkContext unitOfWorkContext;
    private readonly ITokenHelper tokenHelper;

    public GetCourierItemsQueryHandler(IUnitOfWorkContext unitOfWorkContext,ITokenHelper tokenHelper)
    {
        this.unitOfWorkContext = unitOfWorkContext;
        this.tokenHelper = tokenHelper;
    }

    public async Task<BaseCommandResponse<ResultSet<CourierItemDto>>> Handle(GetCourierItemsQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();
        var sifTarafeHesabId = tokenHelper.LoginInfo.CurrentYear.ToShort(-1);
        // DateTime.Now ties the result to the server clock at call time. The last two arguments
        // are always null, and the inherited ComboItemParamDto fields are not read.
        var result = await unitOfWork.CourierRepository.GetItemsAsync(sifTarafeHesabId, DateTime.Now, null, null);

        return new BaseCommandResponse<ResultSet<CourierItemDto>>() { Data = result };
    }
}
