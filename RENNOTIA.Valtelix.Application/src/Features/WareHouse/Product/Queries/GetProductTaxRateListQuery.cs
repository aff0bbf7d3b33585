/*
 * Requests product tax rates with only the inherited FilterModel fields, expecting a bare
 * ProductTaxRateModel array instead of a BaseCommandResponse wrapper.
 */
using AutoMapper;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Product;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.Product.Queries;

public sealed class GetProductTaxRateListQuery : FilterModel, IRequest<ProductTaxRateModel[]>
{
}
