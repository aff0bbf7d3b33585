/*
 * Lists orders, one page at a time, for the fiscal year in the login token, with three optional
 * state filters plus the inherited filter, sort and page. Both dates on each row are then
 * converted with GetSystemDate before the result set is returned.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Production.Order;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Production.Order.Queries;

public class GetAllOrderQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<OrderDto>>>
{
    /// <summary>
    /// The three flags are nullable. Each one is passed to the repository as given, so null leaves
    /// that state to the repository's handling.
    /// </summary>
    public bool? IsCompleted { get; set; }
    public bool? IsCertained { get; set; }
    public bool? HasAccDocument { get; set; }
}


internal sealed class GetAllOrderQueryHandler : IRequestHandler<GetAllOrderQuery, BaseCommandResponse<ResultSet<OrderDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITokenHelper _tokenHelper;

    public GetAllOrderQueryHandler(IUnitOfWorkContext unitOfWorkContext, ITokenHelper tokenHelper)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _tokenHelper = tokenHelper;
    }

    public async Task<BaseCommandResponse<ResultSet<OrderDto>>> Handle(GetAllOrderQuery request, CancellationToken cancellationToken)
    {
        IUnitOfWork unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        var fiscalYear = _tokenHelper.LoginInfo.CurrentYear.ToShort();
        // After fiscalYear, the repository takes HasAccDocument, IsCertained and IsCompleted in
        // that order, which is the reverse of the property order.
        var result = await unitOfWork.OrderRepository.GetAllAsync(fiscalYear, request.HasAccDocument, request.IsCertained, request.IsCompleted, request.Filter, request.Sort, request.PageNo);
        // Rows are modified in place. A null source date yields a null local date.
        foreach (var item in result.Result)
        {
            item.TrackingDateLocal = item.TrackingDate?.GetSystemDate();
            item.RegDateLocal = item.RegDate?.GetSystemDate();
        }
        return new BaseCommandResponse<ResultSet<OrderDto>> { Data = result };
    }
}
