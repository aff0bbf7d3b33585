/*
 * Returns a product's stock for the current fiscal year, grouped by tracking, from the warehouse
 * document repository. The handler accepts a product id that may carry a property code after a
 * hyphen and splits it. It fills in the product's main unit when no unit was requested. It then
 * passes these values, along with the optional tracking state and store, to the repository.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Inventory;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.Inventory.Queries;

public class GetInventoryGroupedbyTrackingQuery : IRequest<BaseCommandResponse<ResultSet<ProductInventoryGroupedbyTrackingDto>>>
{
    public string ProductId { get; set; } = null!;
    public string? ProductTrackingState { get; set; }
    public long? UnitCode { get; set; }
    public long? StoreCode { get; set; }
}

internal sealed class GetInventoryGroupedbyTrackingQueryHandler : IRequestHandler<GetInventoryGroupedbyTrackingQuery, BaseCommandResponse<ResultSet<ProductInventoryGroupedbyTrackingDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITokenHelper _tokenHelper;

    public GetInventoryGroupedbyTrackingQueryHandler(IUnitOfWorkContext unitOfWorkContext, ITokenHelper tokenHelper)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _tokenHelper = tokenHelper;
    }

    public async Task<BaseCommandResponse<ResultSet<ProductInventoryGroupedbyTrackingDto>>> Handle(GetInventoryGroupedbyTrackingQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        var fiscalYear = _tokenHelper.LoginInfo.CurrentYear.ToShort(-1);

        var productId = request.ProductId;
        long? productPropertyCode = null;
        // An id such as "P10-3" becomes product id "P10" with property code 3; without a hyphen
        // the property code stays null. Only the first two parts are read, so "A-B-C" ignores "C".
        if (productId.Contains("-"))
        {
            var ids = productId.Split('-');
            productId = ids[0];
            productPropertyCode = ids[1].ToLong(-1);
        }

        // This writes into the request object itself. The .Value read in the repository call below
        // depends on UnitCode having been set either by the caller or here.
        request.UnitCode ??= await unitOfWork.ProductRepository.GetMainUnitByIdAsync(productId);

        var resultSet = await unitOfWork.WareHouseDocumentRepository.GetProductInventoryGroupedbyTrackingAsync(
            fiscalYear,
            productId,
            productPropertyCode,
            request.ProductTrackingState,
            request.UnitCode.Value,
            request.StoreCode);

        return new BaseCommandResponse<ResultSet<ProductInventoryGroupedbyTrackingDto>>
        {
            Data = resultSet
        };
    }
}
