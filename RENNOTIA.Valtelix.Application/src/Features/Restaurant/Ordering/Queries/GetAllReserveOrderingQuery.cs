/*
 * Defines the reserve order list query and its handler, which return one page of reserve orders
 * filtered by date range, type, invoice serial and the FilterModel fields. The handler sends these
 * to the ordering repository without any sale model check. It then fills the local date fields on
 * each returned order.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Ordering;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Models;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Queries;

/// <summary>
/// Only a date range without hours is offered here, unlike the hall, delivery and takeaway lists.
/// Type and InvoiceSerial are optional and reach the repository as null when unset.
/// </summary>
public class GetAllReserveOrderingQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<ReserveOrderingDto>>>
{
    public DateTime? FromDate { get; set; }
    public DateTime? ToDate   { get; set; }
    public byte?     Type     { get; set; }
    public long?     InvoiceSerial { get; set; }
}

internal sealed class GetAllReserveOrderingQueryHandler : IRequestHandler<GetAllReserveOrderingQuery, BaseCommandResponse<ResultSet<ReserveOrderingDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetAllReserveOrderingQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<ResultSet<ReserveOrderingDto>>> Handle(GetAllReserveOrderingQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        var resultSet = await unitOfWork.OrderingRepository.GetAllReserveAsync(request.FromDate, 
                                                                               request.ToDate,
                                                                               request.Type,
                                                                               request.InvoiceSerial,
                                                                               request.Filter,
                                                                               request.Sort, request.PageNo);

        foreach (var order in resultSet.Result)
        {
            // RegDateLocal keeps the time of day, while DateLocal is reduced to a date. Neither
            // source date is nullable here, so both fields are set on every returned order.
            order.RegDateLocal = order.RegDate.GetSystemDateTime();
            order.DateLocal    = order.Date.GetSystemDate();
        }

        return new BaseCommandResponse<ResultSet<ReserveOrderingDto>> { Data = resultSet };
    }
}
