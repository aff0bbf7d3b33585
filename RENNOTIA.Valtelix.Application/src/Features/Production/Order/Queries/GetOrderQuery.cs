/*
 * Fetches a single order header by serial and fills its local registration date before returning
 * it. A missing order is not treated as an error; the response simply carries null Data.
 */
using MediatR;
using Utils;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Production.Order;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Production.Order.Queries
{
    public class GetOrderQuery : IRequest<BaseCommandResponse<OrderHeaderDto>>
    {
        public long Serial { get; set; }
    }
    internal sealed class GetOrderQueryHandler : IRequestHandler<GetOrderQuery, BaseCommandResponse<OrderHeaderDto>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;

        public GetOrderQueryHandler( IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }

        public async Task<BaseCommandResponse<OrderHeaderDto>> Handle(GetOrderQuery request, CancellationToken cancellationToken)
        {
            // The lookup uses the serial alone, without the login's fiscal year that the list
            // queries apply.
            var result = await _unitOfWorkContext.GetUnitOfWork().OrderRepository.GetAsync(request.Serial);
            
            // The null check guards only the date conversion. RegDateLocal also stays null when
            // RegDate itself is null.
            if (result != null)
                result.RegDateLocal = result.RegDate?.GetSystemDate();
            
            return new BaseCommandResponse<OrderHeaderDto>
            {
                Data = result
            };
        }
    }
}
