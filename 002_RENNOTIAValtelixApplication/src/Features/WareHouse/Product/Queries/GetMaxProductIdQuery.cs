using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.Product.Queries;

/// <summary>
/// Asks for the highest product id within one product group. The id is returned as a string.
/// </summary>
public sealed class GetMaxProductIdQuery : IRequest<BaseCommandResponse<string>>
{
    public long ProductGroupCode { get; set; }
}
