/*
 * Lists order detail rows grouped by type, one page at a time, for the fiscal year in the current
 * login token. Before returning the repository's result set, it fills in a converted registration
 * date on each row.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Production.Order;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Production.Order.Queries;

public class GetAllOrderDetailGroupByTypeQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<OrderDetailGroupByTypeDto>>>
{
    /// <summary>
    /// Passed on to the repository as given, including null; what null selects is decided there.
    /// </summary>
    public long? Serial { get; set; }
}


internal sealed class GetAllOrderDetailGroupByTypeQueryHandler : IRequestHandler<GetAllOrderDetailGroupByTypeQuery, BaseCommandResponse<ResultSet<OrderDetailGroupByTypeDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITokenHelper _tokenHelper;

    public GetAllOrderDetailGroupByTypeQueryHandler(IUnitOfWorkContext unitOfWorkContext, ITokenHelper tokenHelper)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _tokenHelper = tokenHelper;
    }

    public async Task<BaseCommandResponse<ResultSet<OrderDetailGroupByTypeDto>>> Handle(GetAllOrderDetailGroupByTypeQuery request, CancellationToken cancellationToken)
    {
        IUnitOfWork unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        // CurrentYear is converted with ToShort to match the repository's fiscal year parameter.
        var fiscalYear = _tokenHelper.LoginInfo.CurrentYear.ToShort();
        var result = await unitOfWork.OrderRepository.GetAllDetailGroupByTypeAsync(fiscalYear, request.Serial, request.Filter, request.Sort, request.PageNo);
        // Rows are changed in place inside the returned ResultSet. A null RegDate leaves
        // RegDateLocal null because of the null-conditional call.
        foreach (var item in result.Result)
            item.RegDateLocal = item.RegDate?.GetSystemDate();
        return new BaseCommandResponse<ResultSet<OrderDetailGroupByTypeDto>> { Data = result };
    }
}
