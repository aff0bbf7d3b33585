/*
 * Reads stock per product for one store up to a given date in the current fiscal year. Products
 * are chosen by numeric code. When no positive code is given and string ids are supplied, each id
 * is matched against the lite product list and its code is collected instead. If the ids match
 * nothing, an empty result is returned without calling the inventory query.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Inventory;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.Inventory.Queries;

public class GetInventoryQuery : IRequest<BaseCommandResponse<IEnumerable<ProductInventoryAllDto>>>
{
    public long StoreCode { get; set; }
    public DateTime ToDate { get; set; }
    public IEnumerable<long>? ProductCodes { get; set; }
    public IEnumerable<string>? ProductIds { get; set; }
}

internal sealed class GetInventoryQueryHandler : IRequestHandler<GetInventoryQuery, BaseCommandResponse<IEnumerable<ProductInventoryAllDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITokenHelper _tokenHelper;

    public GetInventoryQueryHandler(IUnitOfWorkContext unitOfWorkContext, ITokenHelper tokenHelper)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _tokenHelper = tokenHelper;
    }

    public async Task<BaseCommandResponse<IEnumerable<ProductInventoryAllDto>>> Handle(GetInventoryQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        var fiscalYear = _tokenHelper.LoginInfo.CurrentYear.ToShort(-1);

        var productList = request.ProductCodes != null ? request.ProductCodes.ToList() : [];

        // All() is true on an empty list. So missing or empty ProductCodes, or codes that are all
        // zero or negative, switch to id lookup whenever ProductIds is present. For example, codes
        // [0, -1] with ids ["A-2"] discard the codes and use product A's code.
        if (productList.All(x => x <= 0) && request.ProductIds != null)
        {
            productList.Clear();

            // The lite product list is loaded once and then searched in memory for each id.
            var products = (await unitOfWork.ProductRepository.GetAllLiteAsync()).Result;
            foreach (var productId in request.ProductIds)
            {
                // Only the part before the first hyphen is matched. So "A-2" and "A-5" both
                // resolve to product A, and its code is added twice.
                var ids = productId.Split("-");
                var id = ids[0];

                var product = products.FirstOrDefault(x => x.Id == id);
                if (product != null)
                    productList.Add(product.Code);
            }

            // No listed id names a product, so there is no stock to read.
            if (productList.Count == 0)
                return new BaseCommandResponse<IEnumerable<ProductInventoryAllDto>> { Data = [] };
        }

        // When ProductIds is null, the list goes through exactly as built from ProductCodes. It
        // may then be empty or hold non-positive codes.
        var resultSet = await unitOfWork.WareHouseDocumentRepository.GetProductInventoryAsync(
            request.StoreCode,
            fiscalYear,
            request.ToDate,
            productList);

        return new BaseCommandResponse<IEnumerable<ProductInventoryAllDto>>
        {
            Data = resultSet,
        };
    }
}
