/*
 * Lists order detail rows for the current fiscal year, optionally narrowed by order serial and
 * detail type code, and fills each row's local tracking date. The repository does the filtering,
 * sorting and paging. The handler reads the year from the login token and post-processes only the
 * returned page.
 */
using MediatR;
using Utils;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Production.Order;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Production.Order.Queries
{
    public class GetAllOrderDetailQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<OrderDetailDto>>>
    {
        public long? Serial { get; set; }
        public byte? DetailTypeCode { get; set; }
    }
    internal sealed class GetAllOrderDetailQueryHandler : IRequestHandler<GetAllOrderDetailQuery, BaseCommandResponse<ResultSet<OrderDetailDto>>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly ITokenHelper _tokenHelper;

        public GetAllOrderDetailQueryHandler( IUnitOfWorkContext unitOfWorkContext, ITokenHelper tokenHelper)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _tokenHelper = tokenHelper;
        }

        public async Task<BaseCommandResponse<ResultSet<OrderDetailDto>>> Handle(GetAllOrderDetailQuery request, CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

            short year = _tokenHelper.LoginInfo.CurrentYear.ToShort();

            // Argument order matters here: year, then detail type, then serial. The grouped query
            // instead takes year, then serial.
            var result = await unitOfWork.OrderRepository.GetAllDetailAsync(year, request.DetailTypeCode, request.Serial, request.Filter, request.Sort, request.PageNo);

            foreach (var item in result.Result)
            {
                // Only TrackingDate is converted here; a null TrackingDate leaves
                // TrackingDateLocal null.
                item.TrackingDateLocal = item.TrackingDate?.GetSystemDate();
            }

            return new BaseCommandResponse<ResultSet<OrderDetailDto>>
            {
                Data = result
            };
        }
    }
}
