/*
 * Passes the request's filter, sort and page number straight to the dashboard repository and
 * returns the ResultSet it builds as the response Data.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using System;
using RENNOTIA.Valtelix.Application.DTOs.Dashboard;

namespace RENNOTIA.Valtelix.Application.Features.Dashboard;

internal sealed class GetSaleInfoQueryHandler : IRequestHandler<GetSaleInfoQuery, BaseCommandResponse<ResultSet<SaleInfoDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetSaleInfoQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        => _unitOfWorkContext = unitOfWorkContext;


    public async Task<BaseCommandResponse<ResultSet<SaleInfoDto>>> Handle(GetSaleInfoQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        // No defaults or checks are applied here; paging and filtering are left entirely to
        // GetAllAsync.
        ResultSet<SaleInfoDto> allData = await unitOfWork.DashboardRepository.GetAllAsync(request.Filter, request.Sort,request.PageNo);

        return new BaseCommandResponse<ResultSet<SaleInfoDto>>() { Data = allData };
    }
}
