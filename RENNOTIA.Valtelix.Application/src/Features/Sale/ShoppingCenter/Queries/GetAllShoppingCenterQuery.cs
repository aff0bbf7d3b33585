/*
 * Serves a paged list of shopping centers. The query carries the inherited filter, sort and page
 * number plus an optional center type. The handler passes all four values to the shopping center
 * repository of the current unit of work and wraps the returned result set in a response.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.DTOs.Sale.ShoppingCenter;
using RENNOTIA.Valtelix.Application.Enums.Sale.ShoppingCenter;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using System.Text.Json.Serialization;
using System.Threading;
using System.Threading.Tasks;

namespace RENNOTIA.Valtelix.Application.Features.Sale.ShoppingCenter.Queries
{
    public class GetAllShoppingCenterQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<ShoppingCenterDto>>>
    {
        /// <summary>
        /// The type travels in JSON as the enum member name rather than its number. When it is left
        /// null, the repository receives null.
        /// </summary>
        [JsonConverter(typeof(JsonStringEnumConverter))]
        public ShoppingCenterType? Type { get; set; }
    }

    internal sealed class GetAllShoppingCenterQueryHandler :
        IRequestHandler<GetAllShoppingCenterQuery, BaseCommandResponse<ResultSet<ShoppingCenterDto>>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;



        public GetAllShoppingCenterQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }

        public async Task<BaseCommandResponse<ResultSet<ShoppingCenterDto>>> Handle(GetAllShoppingCenterQuery request, CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
            // Filter, Sort and PageNo come from the inherited FilterModel, and no cancellation
            // token is passed on.
            var data = await unitOfWork.ShoppingCenterRepository.GetAllAsync(request.Type, request.Filter, request.Sort, request.PageNo);

            return new BaseCommandResponse<ResultSet<ShoppingCenterDto>>
            {
                Data = data
            };
        }
    }
}
