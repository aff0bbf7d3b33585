/*
 * Answers the courier-assign-time dashboard request by reading the logged-in user's current year
 * and calendar type from the token helper and asking the ordering repository for averages. Monthly
 * requests go to the month query with the calendar flag; every other Type value goes to the week
 * query, which receives only the year. The repository result is wrapped unchanged as the response
 * Data.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Ordering;
using RENNOTIA.Valtelix.Application.Enums.Dashboard;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Dashboard;
internal sealed class GetAverageCourierAssignTimeDashboardQueryHandler : IRequestHandler<GetAverageCourierAssignTimeDashboardQuery, BaseCommandResponse<IEnumerable<OrderingTimeDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITokenHelper _tokenHelper;


    public GetAverageCourierAssignTimeDashboardQueryHandler(IUnitOfWorkContext unitOfWorkContext, ITokenHelper tokenHelper)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _tokenHelper = tokenHelper;
    }

    public async Task<BaseCommandResponse<IEnumerable<OrderingTimeDto>>> Handle(GetAverageCourierAssignTimeDashboardQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        // Both values come from the login info held by the token helper, not from the request, so
        // two users can get different series for the same query.
        short curYear = _tokenHelper.LoginInfo.CurrentYear.ToShort();
        bool isJalali = _tokenHelper.LoginInfo.DateTimeType == DateTimeType.Jalali;
        // Only Monthly is tested, so any other enum value falls into the weekly branch.
        if (request.Type == OrderingTimeType.Monthly)
        {
            IEnumerable<OrderingTimeDto> monthdata = await unitOfWork.OrderingRepository.GetAverageCourierAssignTimeByMonthAsync(curYear,isJalali);
            return new BaseCommandResponse<IEnumerable<OrderingTimeDto>>()
            {
                Data = monthdata,
            };
        }
        else
        {
            IEnumerable<OrderingTimeDto> data = await unitOfWork.OrderingRepository.GetAverageCourierAssignTimeByWeekAsync(curYear);
            return new BaseCommandResponse<IEnumerable<OrderingTimeDto>>()
            {
                Data = data,
            };
        }
    }
}
