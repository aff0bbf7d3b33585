using System.Linq.Expressions;
using RENNOTIA.Valtelix.Domain.Entities.CustomerClub.Groups;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.CustomerClub.Group;

#pragma warning disable CS1591
/// <summary>
/// Group settings are keyed by a short identity; insert returns the new key.
/// </summary>
public interface IClubGroupSettingRepository
{
    Task<short> InsertAsync(ClubGroupSetting entity);
    Task<bool> UpdateAsync(ClubGroupSetting entity);
    Task<bool> DeleteByIdentityAsync(short identity);
    /// <summary>
    /// aliasMap is optional and defaults to null.
    /// </summary>
    Task<IEnumerable<ClubGroupSetting>> GetAsync(Expression<Func<ClubGroupSetting, bool>> predicate,
        Dictionary<string, string> aliasMap = null);
}
