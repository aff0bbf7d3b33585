/*
 * Returns one page of sale info for the dashboard. The request inherits its filter, sort and
 * page-number fields from FilterModel, and the handler hands those three straight to the dashboard
 * repository, wrapping its result set in the response.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Dashboard;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace RENNOTIA.Valtelix.Application.Features.Dashboard;

public sealed class GetSaleInfoQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<SaleInfoDto>?>>
{
}

internal sealed class GetSaleInfoQueryHandler : IRequestHandler<GetSaleInfoQuery, BaseCommandResponse<ResultSet<SaleInfoDto>?>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetSaleInfoQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<ResultSet<SaleInfoDto>?>> Handle(GetSaleInfoQuery request, CancellationToken cancellationToken)
    {
        // No filtering or paging happens here; the repository's result, which the response type
        // allows to be null, is returned as is.
        var data = await _unitOfWorkContext.GetUnitOfWork().DashboardRepository.GetAllAsync(request.Filter, request.Sort, request.PageNo);

        return new BaseCommandResponse<ResultSet<SaleInfoDto>?>
        {
            Data = data
        };
    }
}
