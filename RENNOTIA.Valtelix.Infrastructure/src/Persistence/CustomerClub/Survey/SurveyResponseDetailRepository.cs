/*
 * Reads and writes rows of the Club_SurveyResponseDetail table with Dapper-style SQL calls on the
 * base class's connection context. Each method builds its SQL text, binds parameters from an
 * anonymous object or the entity, and returns either rows, the new Id or whether any row changed.
 */
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.CustomerClub.Survey;
using RENNOTIA.Valtelix.Domain.Entities.CustomerClub.Survey;
using RENNOTIA.Valtelix.Infrastructure.Helper;
using RENNOTIA.Valtelix.Infrastructure.Persistence.Base;
using System.Linq.Expressions;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.CustomerClub.Survey
{
    public class SurveyResponseDetailRepository : BaseFactorRepository, ISurveyResponseDetailRepository
    {
        public SurveyResponseDetailRepository(IConnectionContext connectionContext, ITokenHelper tokenHelper, ITranslate translate) : base(connectionContext, tokenHelper, translate)
        {
        }

        public async Task<bool> DeleteByIdentityAsync(int identity)
        {
            var sqlCommand = @"DELETE FROM Club_SurveyResponseDetail
      WHERE Id = @Id";
            // The result is true only when a row with that Id was deleted; a missing Id gives
            // false rather than an error.
            return await _connectionContext.ExecuteAsync(sqlCommand, new { Id = identity }) > 0;
        }

        public async Task<IEnumerable<SurveyResponseDetail>> GetAsync(Expression<Func<SurveyResponseDetail, bool>> predicate, Dictionary<string, string> aliasMap = null)
        {
            // The converter turns the predicate into SQL text plus matching parameters; aliasMap
            // is handed to it unchanged.
            var (whereClause, parameters) = ExpressionToSqlConverter.Convert(predicate, aliasMap);
            // The WHERE text is spliced between FROM and ORDER BY as is, so it must carry its own
            // WHERE keyword when not empty.
            var sqlCommand = @"SELECT 
    Id,
    ServeyResponseId,
    QuestionOptionsId,
    RatingValue,
    ResponseText
FROM Club_SurveyResponseDetail
" + whereClause + @"
ORDER BY Id";

            return await _connectionContext.QueryAsync<SurveyResponseDetail>(sqlCommand, parameters);
        }

        public async Task<int> InsertAsync(SurveyResponseDetail entity)
        {
            // SCOPE_IDENTITY returns the Id generated by this insert, which becomes the return
            // value; the entity's Id property is not assigned here.
            var sqlCommand = @"INSERT INTO Club_SurveyResponseDetail
           (ServeyResponseId
           ,QuestionOptionsId
           ,RatingValue
           ,ResponseText)
     VALUES
           (@ServeyResponseId
           ,@QuestionOptionsId
           ,@RatingValue
           ,@ResponseText);
SELECT CAST(SCOPE_IDENTITY() as int)";

            return await _connectionContext.ExecuteScalarAsync<int>(sqlCommand, entity);
        }

        public async Task<bool> UpdateAsync(SurveyResponseDetail entity)
        {
            // Every column is overwritten from the entity, so callers must pass a fully loaded
            // entity; the result is false when no row has that Id.
            var sqlCommand = @"UPDATE Club_SurveyResponseDetail  
   SET ServeyResponseId = @ServeyResponseId
      ,QuestionOptionsId = @QuestionOptionsId
      ,RatingValue = @RatingValue
      ,ResponseText = @ResponseText
 WHERE Id = @Id";

            return await _connectionContext.ExecuteAsync(sqlCommand, entity) > 0;
        }
    }
}
