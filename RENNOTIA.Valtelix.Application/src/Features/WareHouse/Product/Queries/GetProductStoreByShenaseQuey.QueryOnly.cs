using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Store;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.Product.Queries;

/// <summary>
/// کوئری ای برای گرفتن لیست انبار هایی که موجودی کالای با شناسه کالا دارند
/// </summary>
public class GetProductStoreByShenaseQuey : IRequest<BaseCommandResponse<IEnumerable<StoreDto>>>
{
    /// <summary>
    /// شماره کالا
    /// </summary>
    public string ProductId { get; set; }
}
