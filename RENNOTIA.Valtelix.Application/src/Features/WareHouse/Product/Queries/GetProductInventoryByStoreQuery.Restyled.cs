/*
 * Returns a product's inventory grouped by store for the logged-in user's current year. The
 * handler fixes all other repository arguments, so only Code comes from the caller. Each returned
 * amount is then rounded to its unit's number of decimal places.
 */
using AutoMapper;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Product;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using System.Linq.Expressions;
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

    public GetProductInventoryByStoreQueryHandler(IUnitOfWorkContext unitOfWorkContext, ITokenHelper tokenHelper, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _tokenHelper = tokenHelper;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<ResultSet<ProductInventoryDto>>> Handle(GetProductInventoryByStoreQuery request, CancellationToken cancellationToken)
    {
        // request.Code may be null and is forwarded as is. The year comes from the login token,
        // not the request.
        var result = await _unitOfWorkContext.GetUnitOfWork().ProductRepository.GetInventoryGroupByStore(_tokenHelper.LoginInfo.CurrentYear.ToShort(), true, request.Code, null, null, null, null, -1);
        // When the repository returns null, the loop is skipped and the response carries null
        // Data.
        if (result != null)
        {
            foreach (var item in result.Result)
            {
                // Math.Round defaults to banker's rounding. With UnitDecimalCount 0, 2.5 becomes 2
                // and 3.5 becomes 4. A UnitDecimalCount outside the range Math.Round accepts
                // throws.
                item.InventoryAmount = Math.Round(item.InventoryAmount, item.UnitDecimalCount);
            }
        }
        return new()
        {
            Data = result
        };
    }
}
