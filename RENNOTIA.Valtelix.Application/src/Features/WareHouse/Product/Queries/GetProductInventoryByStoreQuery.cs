/*
 * Returns per-store product inventory for the logged-in user's current year, optionally narrowed
 * to one product code. Each row's inventory amount is rounded to the decimal places of its unit
 * before the result set is wrapped in a BaseCommandResponse.
 */
using AutoMapper;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Product;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Store;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;
using Microsoft.Extensions.Configuration;
using System.Threading;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.Product.Queries;

public sealed class GetProductInventoryByStoreQuery : IRequest<BaseCommandResponse<ResultSet<ProductInventoryDto>>>
{
    public long? Code { get; set; }
}

internal class GetProductInventoryByStoreQueryHandler : IRequestHandler<GetProductInventoryByStoreQuery, BaseCommandResponse<ResultSet<ProductInventoryDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITokenHelper _tokenHelper;
    private readonly ITranslate _translate;

    public GetProductInventoryByStoreQueryHandler(
        IUnitOfWorkContext unitOfWorkContext, ITokenHelper tokenHelper, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _tokenHelper = tokenHelper;
        this._translate = translate;
    }

    public async Task<BaseCommandResponse<ResultSet<ProductInventoryDto>>> Handle(GetProductInventoryByStoreQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        // Apart from the year and the code, every argument is fixed, so all callers of this query
        // get the same repository filters.
        var source = await unitOfWork.ProductRepository.GetInventoryGroupByStore(_tokenHelper.LoginInfo.CurrentYear.ToShort(), true, request.Code, null, null, null, null, - 1);
        if (source != null)
        {
            foreach (var item in source.Result)
            {
                // Rounding uses the row's UnitDecimalCount with the default to-even midpoint rule,
                // so 2.125 at two places gives 2.12. A null source skips this loop and returns
                // null Data.
                item.InventoryAmount = Math.Round(item.InventoryAmount, item.UnitDecimalCount);
            }
        }        
        return new BaseCommandResponse<ResultSet<ProductInventoryDto>> { Data = source };
    }
}
