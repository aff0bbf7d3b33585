/*
 * Answers a dashboard request for average courier-assign times in the logged-in user's current
 * year, grouped by month or by week. The handler reads the year and the calendar setting from the
 * token helper's login info. It then uses the request's Type to pick one of two repository
 * queries. Whatever list the repository yields, null included, is wrapped in the response.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Ordering;
using RENNOTIA.Valtelix.Application.Enums.Dashboard;
using RENNOTIA.Valtelix.Application.Responses;
using System;
using System.Collections.Generic;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Dashboard;

public class GetAverageCourierAssignTimeDashboardQuery : IRequest<BaseCommandResponse<IEnumerable<OrderingTimeDto>?>>
{
    /// <summary>
    /// Only Monthly selects the monthly query; every other value falls through to the weekly one.
    /// </summary>
    public OrderingTimeType Type { get; set; }
}

internal sealed class GetAverageCourierAssignTimeDashboardQueryHandler : IRequestHandler<GetAverageCourierAssignTimeDashboardQuery, BaseCommandResponse<IEnumerable<OrderingTimeDto>?>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITokenHelper _tokenHelper;

    public GetAverageCourierAssignTimeDashboardQueryHandler(IUnitOfWorkContext unitOfWorkContext, ITokenHelper tokenHelper)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _tokenHelper = tokenHelper;
    }

    public async Task<BaseCommandResponse<IEnumerable<OrderingTimeDto>?>> Handle(GetAverageCourierAssignTimeDashboardQuery request, CancellationToken cancellationToken)
    {
        IUnitOfWork unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // The year is converted to short because both repository calls take it in that form.
        short year = _tokenHelper.LoginInfo!.CurrentYear.ToShort();
        // Only the monthly query takes this flag; the weekly call receives just the year.
        bool isMiladi = _tokenHelper.LoginInfo.DateTimeType == DateTimeType.Miladi;

        if (request.Type == OrderingTimeType.Monthly)
        {
            IEnumerable<OrderingTimeDto>? dataMonthly = await unitOfWork.OrderingRepository.GetAverageCourierAssignTimeByMonthAsync(year, isMiladi);
            return new()
            {
                Data = dataMonthly
            };
        }

        IEnumerable<OrderingTimeDto>? dataWeekly = await unitOfWork.OrderingRepository.GetAverageCourierAssignTimeByWeekAsync(year);
        return new()
        {
            Data = dataWeekly
        };
    }
}
