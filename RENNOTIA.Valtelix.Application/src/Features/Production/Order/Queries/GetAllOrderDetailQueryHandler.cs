/*
 * Lists order detail rows, one page at a time, for the fiscal year in the login token, optionally
 * narrowed by order serial and detail type. Each row's tracking date is then converted with
 * GetSystemDate into its local field.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Production.Order;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Production.Order.Queries;

public class GetAllOrderDetailQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<OrderDetailDto>>>
{
    public long? Serial { get; set; }
    /// <summary>
    /// Both filters are nullable and are passed as given; the repository decides what null means.
    /// </summary>
    public byte? DetailTypeCode { get; set; }
}


internal sealed class GetAllOrderDetailQueryHandler : IRequestHandler<GetAllOrderDetailQuery, BaseCommandResponse<ResultSet<OrderDetailDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITokenHelper _tokenHelper;

    public GetAllOrderDetailQueryHandler(IUnitOfWorkContext unitOfWorkContext, ITokenHelper tokenHelper)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _tokenHelper = tokenHelper;
    }

    public async Task<BaseCommandResponse<ResultSet<OrderDetailDto>>> Handle(GetAllOrderDetailQuery request, CancellationToken cancellationToken)
    {
        IUnitOfWork unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        var fiscalYear = _tokenHelper.LoginInfo.CurrentYear.ToShort();
        // Argument order matters: the detail type comes before the serial, which is the reverse of
        // the property order above.
        var result = await unitOfWork.OrderRepository.GetAllDetailAsync(fiscalYear, request.DetailTypeCode, request.Serial, request.Filter, request.Sort, request.PageNo);
        // Each row is updated in place. A row without TrackingDate keeps TrackingDateLocal null.
        foreach (var item in result.Result)
            item.TrackingDateLocal = item.TrackingDate?.GetSystemDate();
        return new BaseCommandResponse<ResultSet<OrderDetailDto>> { Data = result };
    }
}
