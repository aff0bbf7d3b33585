using AutoMapper;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Product;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.Product.Queries;

/// <summary>
/// Request for one product with its group, main unit, tax, barcode type and linked sale and
/// purchase accounts.
/// </summary>
public class GetProductQuery : IRequest<BaseCommandResponse<ProductDetailDto>>
{
    public string Id { get; set; }
    public long? Code { get; set; } = null;
}
