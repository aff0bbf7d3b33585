using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Sale.PriceListType;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.Sale.PriceListType.Queries;

/// <summary>
/// Takes no parameters. Every call returns the whole set of price list type items.
/// </summary>
public class GetPriceListTypeItemsQuery : IRequest<BaseCommandResponse<ResultSet<PriceListTypeItemDto>>>
{

}


internal sealed class GetPriceListTypeItemsQueryHandler : IRequestHandler<GetPriceListTypeItemsQuery, BaseCommandResponse<ResultSet<PriceListTypeItemDto>>>
{
    private IUnitOfWorkContext unitOfWorkContext;

    public GetPriceListTypeItemsQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        this.unitOfWorkContext = unitOfWorkContext;
    }

    /// <summary>
    /// Whatever the repository returns becomes Data as is, with no message, and an empty set
    /// included.
    /// </summary>
    public async Task<BaseCommandResponse<ResultSet<PriceListTypeItemDto>>> Handle(GetPriceListTypeItemsQuery request, CancellationToken cancellationToken)
    {
        var priceListTypeItem = await unitOfWorkContext.GetUnitOfWork().PriceListTypeRepository.GetItemsAsync();

        return new BaseCommandResponse<ResultSet<PriceListTypeItemDto>>()
        {
            Data = priceListTypeItem
        };
    }
}
