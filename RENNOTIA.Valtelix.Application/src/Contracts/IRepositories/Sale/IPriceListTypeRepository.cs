/*
 * Declares one read that returns price list types as a ResultSet of item DTOs, taking no filter
 * arguments.
 */
using RENNOTIA.Valtelix.Application.DTOs.Sale.PriceListType;
using RENNOTIA.Valtelix.Application.Responses;
namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.Sale;

public interface IPriceListTypeRepository
{
    Task<ResultSet<PriceListTypeItemDto>> GetItemsAsync();
}
