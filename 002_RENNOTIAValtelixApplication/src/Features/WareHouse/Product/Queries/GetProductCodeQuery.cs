using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.Product.Queries;

/// <summary>
/// کوئری ای برای گرفتن کد کالا با استفاده از شناسه کالا
/// </summary>
public class GetProductCodeQuery : IRequest<BaseCommandResponse<long>>
{
    public string Id { get; set; }
}
