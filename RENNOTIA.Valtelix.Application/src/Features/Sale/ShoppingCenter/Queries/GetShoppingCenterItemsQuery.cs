/*
 * Returns code and name pairs of shopping centers for a combo list, filtered by an optional type
 * and the search and selected code fields inherited from ComboItemParamDto.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.Enums.Sale.ShoppingCenter;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using System;
using System.Text.Json.Serialization;
using System.Threading;
using System.Threading.Tasks;

namespace RENNOTIA.Valtelix.Application.Features.Sale.ShoppingCenter.Queries
{
    public class GetShoppingCenterItemsQuery : ComboItemParamDto, IRequest<BaseCommandResponse<ResultSet<CodeNameModel>>>
    {
        /// <summary>
        /// The enum is read and written by member name rather than by number, and the nullable type
        /// lets callers omit it.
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
            // All three filter values go to the repository unchanged; how a null Type or an empty
            // Search is handled is decided there.
            var data = await _unitOfWorkContext.GetUnitOfWork().ShoppingCenterRepository
                .GetItemsAsync(request.Type, request.Search, request.SelectedCode);

            return new BaseCommandResponse<ResultSet<CodeNameModel>>
            {
                Data = data
            };
        }
    }
}
