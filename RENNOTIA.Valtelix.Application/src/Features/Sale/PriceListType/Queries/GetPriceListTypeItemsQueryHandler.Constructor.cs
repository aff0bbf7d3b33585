/*
 * Keeps the unit-of-work context for the MediatR handler of GetPriceListTypeItemsQuery, whose
 * response holds a ResultSet of price-list-type items. The constructor only stores it.
 */
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Sale.PriceListType;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.Sale.PriceListType.Queries;


internal sealed partial class GetPriceListTypeItemsQueryHandler : IRequestHandler<GetPriceListTypeItemsQuery, BaseCommandResponse<ResultSet<PriceListTypeItemDto>>>
{
    private IUnitOfWorkContext unitOfWorkContext;

    public GetPriceListTypeItemsQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        this.unitOfWorkContext = unitOfWorkContext;
    }
}
