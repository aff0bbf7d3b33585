/*
 * Defines the hall order list query and its handler, which return one page of hall orders only to
 * a user whose valid sale models include model 2. The handler looks up the user's sale models from
 * the token's user code and returns an empty page when 2 is missing. Otherwise it hands the
 * serving, hall, date-hour range, status and paging filters to the ordering repository. Each
 * returned order then gets its local start, end, registration and settle fields and its
 * registration time filled in.
 */
using RENNOTIA.Valtelix.Application.Paging;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Queries;

/// <summary>
/// Every filter here is nullable or a string. Filter, Sort and PageNo come from FilterModel and are
/// passed to the repository unchanged.
/// </summary>
public class GetAllHallOrderingQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<HallOrderingDto>>>
{
    public bool?     IsServing { get; set; }
    public short?    HallCode  { get; set; }
    public DateTime? FromDate  { get; set; }
    public string    FromHour  { get; set; }
    public DateTime? ToDate    { get; set; }
    public string    ToHour    { get; set; }
    public bool?     IsSettle    { get; set; }
    public bool?     IsCanceled  { get; set; }
    public bool?     IsReserve   { get; set; }
}

internal sealed class GetAllHallOrderingQueryHandler : IRequestHandler<GetAllHallOrderingQuery, BaseCommandResponse<ResultSet<HallOrderingDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITokenHelper       _tokenHelper;

    public GetAllHallOrderingQueryHandler(IUnitOfWorkContext unitOfWorkContext, ITokenHelper tokenHelper)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _tokenHelper       = tokenHelper;
    }

    public async Task<BaseCommandResponse<ResultSet<HallOrderingDto>>> Handle(GetAllHallOrderingQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        var validSaleModel = await unitOfWork.SaleModelRepository.GetValidByUserAsync(_tokenHelper.LoginInfo.UserCode.ToInt(-1));

        var resultSet = new ResultSet<HallOrderingDto>();

        const short hallSaleModel = 2;

        // Without model 2 the caller still gets a normal response, with an empty ResultSet.
        if (validSaleModel.Any(x => x == hallSaleModel).Not()) return new BaseCommandResponse<ResultSet<HallOrderingDto>>{Data = resultSet};

        resultSet = await unitOfWork.OrderingRepository.
                                     GetAllHallAsync(request.IsServing, request.HallCode,
                                                     request.FromDate, request.FromHour,
                                                     request.ToDate, request.ToHour,
                                                     request.IsSettle, request.IsCanceled,
                                                     request.IsReserve,
                                                     request.Filter, request.Sort, request.PageNo);

        foreach (var order in resultSet.Result)
        {
            // Start and end dates are nullable and keep both date and time. Registration and
            // settle dates keep only the date, and the registration time goes into RegTime.
            order.StartDateLocal  = order.StartDate?.GetSystemDateTime();
            order.EndDateLocal    = order.EndDate?.GetSystemDateTime();
            order.RegDateLocal    = order.RegDate.GetSystemDate();
            order.SettleDateTimeLocal = order.SettleDateTime?.GetSystemDate();

            order.RegTime         = order.RegDate.GetTime();
        }

        return new BaseCommandResponse<ResultSet<HallOrderingDto>> { Data = resultSet };
    }
}
