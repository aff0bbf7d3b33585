/*
 * Answers GetPointOfSaleItemsQuery with a list of points of sale as short code and name pairs. It
 * passes the query's Search and SelectedCode straight to the repository's GetItemsAsync and wraps
 * the result set in a response without a message.
 */
using Mapster;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.PointOfSale.Queries;

internal sealed class GetPointOfSaleItemsQueryHandler : IRequestHandler<GetPointOfSaleItemsQuery, BaseCommandResponse<ResultSet<ShortCodeNameDto>>>
{
    #region queries

    private readonly IUnitOfWorkContext _unitOfWorkContext;


    #endregion

    #region constructors
    
    public GetPointOfSaleItemsQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    #endregion

    #region methods
    public async Task<BaseCommandResponse<ResultSet<ShortCodeNameDto>>> Handle(GetPointOfSaleItemsQuery request, CancellationToken cancellationToken)
    {
       
        // The unit of work is fetched from the context on each call; only the context is kept in a
        // field.
        var items = await _unitOfWorkContext.GetUnitOfWork().PointOfSaleRepository.GetItemsAsync(request.Search,request.SelectedCode);
            
        return new()
        {
            Data = items
        };

    }
    #endregion
}
