using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.CustomerClub.Survey;
using RENNOTIA.Valtelix.Domain.Entities.CustomerClub.SurveyLink;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.CustomerClub.Survey
{
    /// <summary>
    /// Survey links kept in Club_SurveyLinkStore. The key handed out for a link is the Id of its
    /// row; the stored Link text (lock serial, survey, database index and customer) is read back
    /// by that key.
    /// </summary>
    public class SurveyLinkRepository : GenericRepository, ISurveyLinkRepository
    {
        public SurveyLinkRepository(IConnectionContext connectionContext) : base(connectionContext)
        {
        }

        /// <summary>
        /// A row with the same link text for the same survey, customer, lock serial and database
        /// index is reused; otherwise a new row is added. Either way its key is returned.
        /// </summary>
        public async Task<string> GetOrCreateLinkAsync(SurveyLinkStore surveyLink)
        {
            var sqlCommand = @"SELECT TOP 1 Id
FROM Club_SurveyLinkStore
WHERE SurveyId = @SurveyId
   AND CustomerCode = @CustomerCode
   AND LockSerial = @LockSerial
   AND DatabaseIndex = @DatabaseIndex
   AND Link = @Link
ORDER BY Id";

            var id = await _connectionContext.QueryFirstOrDefaultAsync<int?>(sqlCommand, surveyLink);

            if (id == null)
            {
                var insertCommand = @"INSERT INTO Club_SurveyLinkStore
           (Link
           ,SurveyId
           ,CustomerCode
           ,LockSerial
           ,DatabaseIndex)
     VALUES
           (@Link
           ,@SurveyId
           ,@CustomerCode
           ,@LockSerial
           ,@DatabaseIndex);
SELECT CAST(SCOPE_IDENTITY() as int)";

                id = await _connectionContext.ExecuteScalarAsync<int>(insertCommand, surveyLink);
            }

            surveyLink.Id = id.Value;

            return id.Value.ToString();
        }

        /// <summary>
        /// The link text stored under the key, or null when the key names no row.
        /// </summary>
        public async Task<string> GetAsync(string key)
        {
            if (!int.TryParse(key, out var id))
                return null;

            var sqlCommand = "SELECT Link FROM Club_SurveyLinkStore WHERE Id = @Id";

            return await _connectionContext.QueryFirstOrDefaultAsync<string>(sqlCommand, new { Id = id });
        }
    }
}
