/*
 * Returns code-and-name pairs of shopping centers for a selection list. The list can be narrowed
 * to one ShoppingCenterType. The search text and selected code come from ComboItemParamDto and go,
 * together with the type, to the repository's GetItemsAsync.
 */
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.Enums.Sale.ShoppingCenter;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using System.Text.Json.Serialization;

namespace RENNOTIA.Valtelix.Application.Features.Sale.ShoppingCenter.Queries
{
    public class GetShoppingCenterItemsQuery : ComboItemParamDto, IRequest<BaseCommandResponse<ResultSet<CodeNameModel>>>
    {
        /// <summary>
        /// With this converter, JSON can carry Type as its enum member name instead of a number.
        /// </summary>
        [JsonConverter(typeof(JsonStringEnumConverter))]
        public ShoppingCenterType? Type { get; set; }
    }

    internal sealed class GetShoppingCenterItemsQueryHandler : IRequestHandler<GetShoppingCenterItemsQuery, BaseCommandResponse<ResultSet<CodeNameModel>>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        public GetShoppingCenterItemsQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }

        public async Task<BaseCommandResponse<ResultSet<CodeNameModel>>> Handle(GetShoppingCenterItemsQuery request, CancellationToken cancellationToken)
        {
            var result = await _unitOfWorkContext.GetUnitOfWork()
                .ShoppingCenterRepository.GetItemsAsync(request.Type, request.Search, request.SelectedCode);

            return new BaseCommandResponse<ResultSet<CodeNameModel>>
            {
                Data = result
            };
        }
    }
}
