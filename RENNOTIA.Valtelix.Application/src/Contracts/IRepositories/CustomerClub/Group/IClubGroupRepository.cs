/*
 * Declares the club group repository by combining the generic CRUD, insert-with-key, read, update
 * and delete-by-id contracts over ClubGroup with an int key.
 */
using RENNOTIA.Valtelix.Application.Contracts.IBaseRepository;
using RENNOTIA.Valtelix.Domain.Entities.CustomerClub.Groups;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.CustomerClub.Group;

#pragma warning disable CS1591
public interface IClubGroupRepository :
    ICrudByIdentityRepository<ClubGroup, int>,
    IInsertRepositoryWithKey<ClubGroup, int>,
    IReadRepository<ClubGroup>,
    IUpdateRepository<ClubGroup>,
    IDeleteByIdentityRepository<int>
{
    Task<bool> DeleteByIdentitiesAsync(List<int> identities);
    /// <summary>
    /// parameters is an untyped string-to-object map that defaults to null, and the call returns a
    /// bool.
    /// </summary>
    Task<bool> UpdateCustmerClubGroupStatusBaseOnFactorAsync(Dictionary<string, object> parameters = null);
    Task<int?> GetLastGroupIdAsync(long audienceCode);
    /// <summary>
    /// Every club group, unfiltered.
    /// </summary>
    Task<IEnumerable<ClubGroup>> GetAsync();
}
