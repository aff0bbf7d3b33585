/*
 * Declares writes and a lookup for digital menu links keyed by an int id. Get returns a list, and
 * every filter after id is optional.
 */
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.DigitalMenu;
using RENNOTIA.Valtelix.Domain.Entities.Restaurant.DigitalMenuAggregate;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.Restaurant;

public interface IDigitalMenuLinkRepository
{
    Task InsertAsync(DigitalMenuLink entity);

    Task UpdateAsync(DigitalMenuLink entity);

    Task DeleteAsync(int id);

    Task<List<DigitalMenuLinkDto>> Get(int? id, string shortUrl = null, string lockSerial = null, short? mode = null, short? menuCode = null, short? hallCode = null, short? tableCode = null);
}
