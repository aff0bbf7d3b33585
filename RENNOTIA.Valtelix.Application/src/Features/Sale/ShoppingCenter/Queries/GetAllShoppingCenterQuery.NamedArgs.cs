/*
 * Serves a paged, filtered list of shopping centers. The query carries the inherited filter, sort
 * and page number plus an optional center type, and the handler passes them by name to the
 * shopping center repository. The returned result set goes back unchanged inside a command
 * response.
 */
using System.Text.Json.Serialization;
using System.Threading;
using System.Threading.Tasks;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Sale.ShoppingCenter;
using RENNOTIA.Valtelix.Application.Enums.Sale.ShoppingCenter;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Sale.ShoppingCenter.Queries;

public class GetAllShoppingCenterQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<ShoppingCenterDto>>>
{
    /// <summary>
    /// The type is read and written as its enum member name rather than a number, and a null Type
    /// is passed on to the repository as is.
    /// </summary>
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public ShoppingCenterType? Type { get; set; }
}

internal sealed class GetAllShoppingCenterQueryHandler : IRequestHandler<GetAllShoppingCenterQuery, BaseCommandResponse<ResultSet<ShoppingCenterDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetAllShoppingCenterQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<ResultSet<ShoppingCenterDto>>> Handle(GetAllShoppingCenterQuery request, CancellationToken cancellationToken)
    {
        // No cancellation token is passed here, so cancelling the request does not stop the
        // repository call.
        var model = await _unitOfWorkContext.GetUnitOfWork().ShoppingCenterRepository.GetAllAsync(
            type: request.Type,
            filter: request.Filter,
            sort: request.Sort,
            pageNo: request.PageNo
        );

        return new BaseCommandResponse<ResultSet<ShoppingCenterDto>>()
        {
            Data = model
        };

    }
}
