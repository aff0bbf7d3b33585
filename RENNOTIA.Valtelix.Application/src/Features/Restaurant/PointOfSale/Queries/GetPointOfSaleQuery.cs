/*
 * Loads one point of sale by its short code: the handler asks the repository's GetAsync for the
 * DTO and returns it as the response data.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.PointOfSale;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.PointOfSale.Queries;
public class GetPointOfSaleQuery : IRequest<BaseCommandResponse<PointOfSaleDto>>
{
    #region props

    public short Code { get; set; }

   
    #endregion
}
internal sealed class GetPointOfSaleQueryHandler : IRequestHandler<GetPointOfSaleQuery, BaseCommandResponse<PointOfSaleDto>>
{
    #region queries

    private readonly IUnitOfWorkContext _unitOfWorkContext;


    #endregion

    #region constructors
    
    public GetPointOfSaleQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    #endregion

    #region methods
    public async Task<BaseCommandResponse<PointOfSaleDto>> Handle(GetPointOfSaleQuery request, CancellationToken cancellationToken)
    {
        // The result is passed through with no null check and no message, so for a missing code
        // Data holds whatever GetAsync returns.
        var result = await _unitOfWorkContext.GetUnitOfWork().PointOfSaleRepository.GetAsync(request.Code);
        return new()
        {
            Data=result
        };

    }
    #endregion
}
