/*
 * Lists reserve orders one page at a time. The handler forwards the date range, Type,
 * InvoiceSerial and the filter, sort and page values to OrderingRepository.GetAllReserveAsync. It
 * then sets each row's local date fields and returns the page as Data.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Ordering;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Queries
{
    public class GetAllReserveOrderingQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<ReserveOrderingDto>>>
    {
        public DateTime? FromDate { get; set; }
        public DateTime? ToDate { get; set; }
        public byte? Type { get; set; }
        public long? InvoiceSerial { get; set; }
    }

    internal sealed class GetAllReserveOrderingQueryHandler : IRequestHandler<GetAllReserveOrderingQuery,
        BaseCommandResponse<ResultSet<ReserveOrderingDto>>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;

        public GetAllReserveOrderingQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }


        public async Task<BaseCommandResponse<ResultSet<ReserveOrderingDto>>> Handle(GetAllReserveOrderingQuery request, CancellationToken cancellationToken)
        {
            var result = await _unitOfWorkContext.GetUnitOfWork().OrderingRepository.GetAllReserveAsync(request.FromDate, request.ToDate,
                request.Type, request.InvoiceSerial, request.Filter, request.Sort, request.PageNo);
            // RegDateLocal is converted with GetSystemDateTime while DateLocal uses GetSystemDate.
            // Unlike the delivery and takeaway lists, no separate time field is set here. An empty
            // page leaves nothing to convert.
            foreach (var item in result.Result)
            {
                item.RegDateLocal = item.RegDate.GetSystemDateTime();
                item.DateLocal = item.Date.GetSystemDate();
            }
            return new BaseCommandResponse<ResultSet<ReserveOrderingDto>>
            {
                Data = result
            };
        }
    }
}
