/*
 * Returns one decimal inventory figure for a product in a given store and unit, optionally for one
 * property code, as of a date. The handler takes the year from the login token and defaults a
 * missing date to the current time. It passes everything to the product repository and wraps the
 * value in a BaseCommandResponse.
 */
using AutoMapper;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Product;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;
using Microsoft.Extensions.Configuration;
using System;
using System.Threading;
using System.Threading.Tasks;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.Product.Queries;

public class GetProductInventoryQuery : IRequest<BaseCommandResponse<decimal>>
{
    public long Code { get; set; }
    public long? PropertyCode { get; set; }
    public long UnitCode { get; set; }
    public long StoreCode { get; set; }
    public DateTime? ToDate { get; set; }
}

internal sealed class GetProductInventoryQueryHandler : IRequestHandler<GetProductInventoryQuery, BaseCommandResponse<decimal>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITokenHelper _tokenHelper;

    public GetProductInventoryQueryHandler(IUnitOfWorkContext unitOfWorkContext, ITokenHelper tokenHelper)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _tokenHelper = tokenHelper;
    }

    public async Task<BaseCommandResponse<decimal>> Handle(GetProductInventoryQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        var currentYear = _tokenHelper.LoginInfo.CurrentYear.ToShort();
        // A null ToDate becomes DateTime.Now, the server's local clock, so two calls without a
        // date can differ if stock moves between them.
        var src = await unitOfWork.ProductRepository.GetInventoryAsync(currentYear, request.ToDate ?? DateTime.Now, request.StoreCode, request.UnitCode, request.Code, request.PropertyCode);
        return new BaseCommandResponse<decimal> { Data = src };
    }
}
