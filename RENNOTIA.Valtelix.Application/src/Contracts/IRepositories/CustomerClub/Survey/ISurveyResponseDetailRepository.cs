using System.Linq.Expressions;
using RENNOTIA.Valtelix.Domain.Entities.CustomerClub.Survey;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.CustomerClub.Survey;

#pragma warning disable CS1591
/// <summary>
/// Answer rows of survey responses, keyed by an int identity; insert returns the new key.
/// </summary>
public interface ISurveyResponseDetailRepository
{
    Task<int> InsertAsync(SurveyResponseDetail entity);
    Task<bool> UpdateAsync(SurveyResponseDetail entity);
    Task<bool> DeleteByIdentityAsync(int identity);
    /// <summary>
    /// aliasMap is optional and defaults to null.
    /// </summary>
    Task<IEnumerable<SurveyResponseDetail>> GetAsync(Expression<Func<SurveyResponseDetail, bool>> predicate,
        Dictionary<string, string> aliasMap = null);
}
