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

/// <summary>
/// Stock of one product, split by store, for the logged-in year.
/// </summary>
public sealed class GetProductInventoryByStoreQuery : IRequest<BaseCommandResponse<ResultSet<ProductInventoryDto>>>
{

    public long? Code { get; set; }
}
