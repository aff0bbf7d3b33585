using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.CustomerClub.Survey;
using RENNOTIA.Valtelix.Domain.Entities.CustomerClub.SurveyResponseAggregate;
using RENNOTIA.Valtelix.Infrastructure.Helper;
using System.Linq.Expressions;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.CustomerClub.Survey
{
    /// <summary>
    /// Survey responses in Club_SurveyResponse, each with its answers in Club_SurveyResponseDetail.
    /// </summary>
    public class SurveyResponseRepository : GenericRepository, ISurveyResponseRepository
    {
        public SurveyResponseRepository(IConnectionContext connectionContext) : base(connectionContext)
        {
        }

        /// <summary>
        /// Inserts the response, then each of its answers under the new response Id, which is
        /// written back to entity.Id and returned.
        /// </summary>
        public async Task<int> InsertAsync(SurveyResponse entity)
        {
            var sqlCommand = @"INSERT INTO Club_SurveyResponse
           (UserCode
           ,Code_Tarafh
           ,SurveyInfoId
           ,AnswerDateStart
           ,AnswerDateEnd
           ,ElapsedTimeSecond
           ,SerialFactor
           ,FiscalYear)
     VALUES
           (@UserCode
           ,@Code_Tarafh
           ,@SurveyInfoId
           ,@AnswerDateStart
           ,@AnswerDateEnd
           ,@ElapsedTimeSecond
           ,@SerialFactor
           ,@FiscalYear);
SELECT CAST(SCOPE_IDENTITY() as int)";

            entity.Id = await _connectionContext.ExecuteScalarAsync<int>(sqlCommand, new
            {
                entity.UserCode,
                entity.Code_Tarafh,
                entity.SurveyInfoId,
                entity.AnswerDateStart,
                entity.AnswerDateEnd,
                entity.ElapsedTimeSecond,
                entity.SerialFactor,
                entity.FiscalYear
            });

            await InsertDetailsAsync(entity);

            return entity.Id;
        }

        /// <summary>
        /// Updates the response and replaces its answers with the ones the entity carries. False
        /// means no response had that Id.
        /// </summary>
        public async Task<bool> UpdateAsync(SurveyResponse entity)
        {
            var sqlCommand = @"UPDATE Club_SurveyResponse
   SET UserCode = @UserCode
      ,Code_Tarafh = @Code_Tarafh
      ,SurveyInfoId = @SurveyInfoId
      ,AnswerDateStart = @AnswerDateStart
      ,AnswerDateEnd = @AnswerDateEnd
      ,ElapsedTimeSecond = @ElapsedTimeSecond
      ,SerialFactor = @SerialFactor
      ,FiscalYear = @FiscalYear
 WHERE Id = @Id";

            var affected = await _connectionContext.ExecuteAsync(sqlCommand, new
            {
                entity.Id,
                entity.UserCode,
                entity.Code_Tarafh,
                entity.SurveyInfoId,
                entity.AnswerDateStart,
                entity.AnswerDateEnd,
                entity.ElapsedTimeSecond,
                entity.SerialFactor,
                entity.FiscalYear
            });

            await DeleteDetailsAsync(entity.Id);
            await InsertDetailsAsync(entity);

            return affected > 0;
        }

        /// <summary>
        /// The answers go first, so none is left pointing at a deleted response.
        /// </summary>
        public async Task<bool> DeleteByIdentityAsync(int identity)
        {
            await DeleteDetailsAsync(identity);

            var sqlCommand = "DELETE FROM Club_SurveyResponse WHERE Id = @Id";

            return await _connectionContext.ExecuteAsync(sqlCommand, new { Id = identity }) > 0;
        }

        /// <summary>
        /// Responses only, without their answers. The predicate's columns carry the alias aliasMap
        /// gives SurveyResponse, or the type name when none is given, so the table takes that alias.
        /// </summary>
        public async Task<IEnumerable<SurveyResponse>> GetAsync(Expression<Func<SurveyResponse, bool>> predicate, Dictionary<string, string>? aliasMap = null)
        {
            var (whereClause, parameters) = ExpressionToSqlConverter.Convert(predicate, aliasMap);
            var alias = aliasMap != null && aliasMap.TryGetValue(nameof(SurveyResponse), out var mapped) ? mapped : nameof(SurveyResponse);

            var sqlCommand = $@"SELECT 
    {alias}.Id,
    {alias}.UserCode,
    {alias}.Code_Tarafh,
    {alias}.SurveyInfoId,
    {alias}.AnswerDateStart,
    {alias}.AnswerDateEnd,
    {alias}.ElapsedTimeSecond,
    {alias}.SerialFactor,
    {alias}.FiscalYear
FROM Club_SurveyResponse {alias}
{whereClause}
ORDER BY {alias}.Id";

            return await _connectionContext.QueryAsync<SurveyResponse>(sqlCommand, parameters);
        }

        /// <summary>
        /// True while the customer has not answered the survey yet: its one caller, the survey's start page
        /// (GetUserSurveyStartPageDataQuery through GetUserParticipationStatusByDatabaseQuery), reads it as "may take it".
        /// </summary>
        public async Task<bool> HasUserParticipatedInSurvey(int surveyId, long customerCode)
        {
            var sqlCommand = @"SELECT COUNT(*) 
FROM Club_SurveyResponse 
WHERE SurveyInfoId = @SurveyId 
   AND Code_Tarafh = @CustomerCode";

            return await _connectionContext.ExecuteScalarAsync<int>(sqlCommand, new { SurveyId = surveyId, CustomerCode = customerCode }) == 0;
        }

        private async Task InsertDetailsAsync(SurveyResponse entity)
        {
            if (entity.Details == null)
                return;

            var sqlCommand = @"INSERT INTO Club_SurveyResponseDetail
           (ServeyResponseId
           ,QuestionId
           ,QuestionOptionsId
           ,RatingValue
           ,ResponseText)
     VALUES
           (@ServeyResponseId
           ,@QuestionId
           ,@QuestionOptionsId
           ,@RatingValue
           ,@ResponseText)";

            foreach (var detail in entity.Details)
            {
                detail.ServeyResponseId = entity.Id;
                await _connectionContext.ExecuteAsync(sqlCommand, new
                {
                    detail.ServeyResponseId,
                    detail.QuestionId,
                    detail.QuestionOptionsId,
                    detail.RatingValue,
                    detail.ResponseText
                });
            }
        }

        private async Task DeleteDetailsAsync(int surveyResponseId)
        {
            var sqlCommand = "DELETE FROM Club_SurveyResponseDetail WHERE ServeyResponseId = @Id";

            await _connectionContext.ExecuteAsync(sqlCommand, new { Id = surveyResponseId });
        }
    }
}
