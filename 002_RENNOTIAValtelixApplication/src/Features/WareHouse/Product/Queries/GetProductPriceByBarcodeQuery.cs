using AutoMapper;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Product;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.Product.Queries;

/// <summary>
/// Price of the product behind a barcode in one store.
/// </summary>
public class GetProductPriceByBarcodeQuery : IRequest<BaseCommandResponse<ProductPriceLiteDto>>
{
    public string Barcode { get; set; }
    public long StoreCode { get; set; }
}
