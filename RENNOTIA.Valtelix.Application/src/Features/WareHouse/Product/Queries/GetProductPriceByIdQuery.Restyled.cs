/*
 * Fills prices into a caller-supplied product list. Every price list row is loaded and each
 * product is matched by id and unit code. The column chosen by PriceListTypeCode is copied into
 * the product's Price before the list is returned.
 */
using AutoMapper;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Product;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;
using System.Collections.Generic;
using System.Threading;
using System.Linq;
using System.Threading.Tasks;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.Product.Queries;

public class GetProductPriceByIdQuery : IRequest<BaseCommandResponse<IEnumerable<ProductPriceOnlyDto>>>
{
    public IEnumerable<ProductPriceOnlyDto> Products { get; set; }
    public byte PriceListTypeCode { get; set; }
}

internal sealed class GetProductPriceByIdQueryHandler : IRequestHandler<GetProductPriceByIdQuery, BaseCommandResponse<IEnumerable<ProductPriceOnlyDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetProductPriceByIdQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<IEnumerable<ProductPriceOnlyDto>>> Handle(GetProductPriceByIdQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        var productInventoryList = await unitOfWork.PriceListRepository.GetAllAsync();
        var src = request.Products.ToList();
        foreach (var prd in src)
        {
            // Each product scans the whole price list and takes the first row with the same
            // ProductId and UnitCode; without a match its Price stays as sent.
            var item = productInventoryList.Result.FirstOrDefault(x => x.ProductId == prd.Id && x.UnitCode == prd.UnitCode);
            if (item == null)
                continue;
            // Codes 0 to 6 pick Price0 to Price6, and any other code falls back to Price0: code 3
            // reads Price3, code 9 reads Price0.
            prd.Price = request.PriceListTypeCode switch
            {
                0 => item.Price0,
                1 => item.Price1,
                2 => item.Price2,
                3 => item.Price3,
                4 => item.Price4,
                5 => item.Price5,
                6 => item.Price6,
                _ => item.Price0
            };
        }
        return new BaseCommandResponse<IEnumerable<ProductPriceOnlyDto>> { Data = src };
    }
}
